/*
 * Reports free storage in megabytes on Android by querying StatFs for the temporary cache path,
 * minus a fixed reserve. HasCapacity compares that value with a required amount in the same unit.
 */
using UnityEngine;

namespace Rabbit.Utils.Storage
{
    public static class LocalStorage
    {
        /// <summary>
        /// A reserve in MB is taken off the measured space, so GetCapacity can return a negative
        /// number.
        /// </summary>
        private const int MinCapacity = 5;

        /// <summary>
        ///     ストレージの容量を取得するメソッド、
        ///     容量計測の仕方は、OSによって大きく異なるので処理を分けている。
        /// </summary>
        /// <returns></returns>
        public static bool HasCapacity(int required)
        {
            var capacity = GetCapacity();

            return capacity >= required;
        }

        public static int GetCapacity()
        {
            var availableCapacity = 0;

            var version = new AndroidJavaClass("android.os.Build$VERSION");
            var SDK_INT = version.GetStatic<int>("SDK_INT");
            var stat = new AndroidJavaObject("android.os.StatFs", Application.temporaryCachePath);
            // Android API levels below 18 lack the long-returning StatFs methods, so the int
            // versions are used there, widened to long before multiplying.
            if (SDK_INT < 18)
            {
                var blockCount = stat.Call<int>("getAvailableBlocks");
                var blockSize = stat.Call<int>("getBlockSize");

                var availableStorage = blockCount*(long) blockSize;
                // Bytes divided by 1048576 give whole MB. For example, 2,621,440 blocks of 4096
                // bytes give 10,240 MB, and 10,235 is returned after the reserve.
                availableCapacity = (int) (availableStorage/1048576);
            }
            else
            {
                var blockCount = stat.Call<long>("getAvailableBlocksLong");
                var blockSize = stat.Call<long>("getBlockSizeLong");

                var availableStorage = blockCount*blockSize;
                availableCapacity = (int) (availableStorage/1048576);
            }

            return availableCapacity - MinCapacity;
        }
    }
}
