/*
 * Holds one list-display entry for a lesson grid: board id, lesson id and status group, plus a
 * clear count and two route flags. Every setter is private, so the values are fixed once a
 * constructor runs.
 */
using UnityEngine;
using Rabbit.Data.RabbitNote;

namespace Rabbit.Data.RabbitNote
{
    /// <summary>
    /// 一覧表示用のデータ 今回だけしか使わない
    /// </summary>
    public class LessonGridStatusGroupData
    {

        //ダミー用
        public LessonGridStatusGroupData(int boardId, int lessonId, Defines.LessonGridStatusGroup statusGroup)
        {
            // The dummy constructor sets isDummy and fills clearGridCount, isFirst and
            // isMainRouteClear with zero and false, so readers must check isDummy before trusting
            // those three.
            this.isDummy = true;
            this.boardId = boardId;
            this.lessonId = lessonId;
            this.statusGroup = statusGroup;
            this.clearGridCount = 0;
            this.isFirst = false;
            this.isMainRouteClear = false;
        }

        /// <summary>
        /// A real entry takes every value from the caller and sets isDummy to false.
        /// </summary>
        public LessonGridStatusGroupData(int boardId, int lessonId, Defines.LessonGridStatusGroup statusGroup, int clearGridCount, bool isFirst, bool isMainRouteClear)
        {
            this.isDummy = false;
            this.boardId = boardId;
            this.lessonId = lessonId;
            this.statusGroup = statusGroup;
            this.clearGridCount = clearGridCount;
            this.isFirst = isFirst;
            this.isMainRouteClear = isMainRouteClear;
        }

        public int boardId { get; private set; }
        public int lessonId { get; private set; }
        public Defines.LessonGridStatusGroup statusGroup { get; private set; }
        public int clearGridCount { get; private set; }
        public bool isFirst { get; private set; }
        public bool isMainRouteClear { get; private set; }
        public bool isDummy { get; private set; }
    }
}
