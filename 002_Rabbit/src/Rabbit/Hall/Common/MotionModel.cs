/*
 * Picks a random motion file name from the cached AvatarMotion master-data entries whose situation
 * matches the given value.
 */
using System;
using System.Linq;

namespace Rabbit.Hall.Common
{
    public class MotionModel
    {
        public string GetRandomMotionName(SITUATION situation)
        {
            return Cache.mst.AvatarMotion
                .Where(e => e.Value.Situation == (int) situation)
                .Select(e => e.Value.FileName)
                .Random();
        }
    }
}
