// Stand-in for Lierda.WPFHelper's LierdaCracker: frees unused memory on a background timer.
using System;
using System.Threading;

namespace Lierda.WPFHelper
{
    public class LierdaCracker
    {
        private Timer timer;

        /// <summary>
        /// Every that many seconds, a full garbage collection frees what is no longer used.
        /// </summary>
        public void Cracker(int seconds)
        {
            timer = new Timer(state =>
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }, null, TimeSpan.FromSeconds(seconds), TimeSpan.FromSeconds(seconds));
        }
    }
}
