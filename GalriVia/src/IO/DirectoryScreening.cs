/*
 * Screens a folder tree in the background, keeping the folders that pass every registered filter.
 * Start builds a DirectoryTire on a task and takes its NodeCount as the progress total. The walk
 * filters each folder that has children and gives each childless node its own task, which filters
 * that node's subfolders. Each child node ends with one Check, which counts progress and, once the
 * total is reached, hands the collected list to OnScreeningCompleted.
 */
using GalriVia.IO.Tire;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace GalriVia.IO
{
    public class DirectoryScreening
    {
        private readonly DirectoryInfo _directory;

        /// <summary>
        /// Worker tasks read this list without a lock, so all filters must be added before Start.
        /// </summary>
        private readonly IList<DirectoryScreeningHandler> _screenings = new List<DirectoryScreeningHandler>();
        /// <summary>
        /// Several tasks add to this list, so it is guarded by a lock; the completion callback
        /// receives this list itself.
        /// </summary>
        private readonly IList<DirectoryInfo> _directories = new List<DirectoryInfo>();
        private int _current;
        private int _total;

        public Action<DirectoryInfo> OnScreening;

        public Action<IList<DirectoryInfo>> OnScreeningCompleted;

        public DirectoryScreening(string directory)
        {
            _directory = new DirectoryInfo(directory);
        }


        public void AddScreening(DirectoryScreeningHandler handler)
        {
            if (handler != null)
                _screenings.Add(handler);
        }

        public void Start()
        {
            var factory = new TaskFactory();
            factory.StartNew(() =>
            {
                var tire = _directory.GetDirectorieTire(2);
                _total = tire.NodeCount;
                Screening(tire.Root);
            });
        }

        private void Screening(DirectoryNode node)
        {
            // If the tree has only a root, the root goes to one task, and that task's single Check
            // completes the run when the total is 0 or 1.
            if (node.HasChild)
            {
                ScreeningSelf(node.Directory);
                foreach (var n in node.Children)
                {
                    if (n.HasChild)
                    {
                        Screening(n);
                        Check();
                    }
                    else
                    {
                        ScreeningAsync(n.Directory);
                    }
                }
            }
            else
            {
                ScreeningAsync(node.Directory);
            }
        }

        private void Screening(DirectoryInfo dir)
        {
            try
            {
                var directories = dir.GetDirectories(-1, true);
                foreach (var directory in directories)
                {
                    if (OnScreening != null)
                        OnScreening(directory);
                    ScreeningSelf(directory);
                }
            }
            catch (Exception e)
            {
                // A failure abandons this folder's remaining subfolders, but ScreeningAsync still
                // calls Check, so progress advances.
                ConsoleBLL.LogError(e);
            }
        }

        private void ScreeningAsync(DirectoryInfo dir)
        {
            var factory = new TaskFactory();
            factory.StartNew(() =>
            {
                Screening(dir);
                Check();
            });
        }

        private void ScreeningSelf(DirectoryInfo dir)
        {
            var passed = true;
            foreach (var screening in _screenings)
            {
                // Once one filter rejects the folder, later filters are not called; with no
                // filters, every folder passes.
                passed = passed && screening(dir.FullName);
            }

            if (passed)
            {
                lock (_directories)
                    _directories.Add(dir);
            }
        }

        private void Check()
        {
            var current = Interlocked.Increment(ref _current);
            ConsoleBLL.WriteLine(string.Format("{0}/{1}", current, _total), ConsoleColor.Red);
            if (current >= _total && OnScreeningCompleted != null)
                OnScreeningCompleted(_directories);
        }
    }
}
