/*
 * Turns the user's avatar items from an ornament index response into icon models, in response
 * order and without the Idol category. Every icon gets the same callback, which blocks taps on
 * that icon while it returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Rabbit.Model.Hall.Ornament
{
    public class AvatarItemIconFactory : IAvatarItemIconFactory
    {
        public List<AvatarItemIconModel> Create(UserOrnamentIndexResponse response, Func<bool> isChangingFunc)
        {
            // アイドルは排除する
            var itemModels = new List<AvatarItemIconModel>();

            response.UserAvatarItems.Where(e => {
                return e.Category != CATEGORY.Idol;
            })
            .Foreach(e => {
                itemModels.Add(new AvatarItemIconModel(e, isChangingFunc));
            });

            return itemModels;
        }
    }
}
