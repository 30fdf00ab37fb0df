/*
 * Holds one row of per-application statistics: the application, its icon and name, runtime totals,
 * first and last run dates and run count. Every property except FolderSize is a plain settable
 * value. FolderSize is computed on demand by the factory passed to the constructor.
 */
using System;
using System.Drawing;

namespace GameplayTimeTracker {
    internal class ApplicationRow {
        /// <summary>
        /// Lazy&lt;long&gt; runs the factory only on the first read of FolderSize and returns the
        /// cached value afterwards. If the factory throws, the same exception is rethrown on later
        /// reads.
        /// </summary>
        private readonly Lazy<long> folderSizeLazy;

        public ApplicationRow(Func<long> folderSizeFactory) {
            folderSizeLazy = new Lazy<long>(folderSizeFactory);
        }

        public Application Application {
            get;
            set;
        }

        public Bitmap Icon {
            get;
            set;
        }

        public string Name {
            get;
            set;
        }

        public CustomTimeSpan TotalRuntime {
            get;
            set;
        }

        public CustomTimeSpan TotalInteractiveRuntime {
            get;
            set;
        }

        public CustomTimeSpan TotalIdleRuntime {
            get;
            set;
        }

        public CustomTimeSpan LastRuntime {
            get;
            set;
        }

        public CustomTimeSpan LastInteractiveRuntime {
            get;
            set;
        }

        public DateTimeOffset FirstRunDate {
            get;
            set;
        }

        public DateTimeOffset LastRunDate {
            get;
            set;
        }

        public long RunCount {
            get;
            set;
        }

        public long FolderSize {
            get {
                return folderSizeLazy.Value;
            }
        }
    }
}
