/*
 * Plain property holders for game info files: one exposing only a version number, and one with the
 * game id, name and play tasks, each task carrying category, primary flag, path and type.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Serializers {
    #region GOG

    class GogGenericInfoFile {
        public int Version { get; set; }
    }

    class GogInfoFile {
        public long GameId { get; set; }

        public string Name { get; set; }

        public GogPlayTask[] PlayTasks { get; set; }
    }

    class GogPlayTask {
        public string Category { get; set; }

        public bool IsPrimary { get; set; }

        public string Path { get; set; }

        public string Type { get; set; }
    }
    #endregion
}
