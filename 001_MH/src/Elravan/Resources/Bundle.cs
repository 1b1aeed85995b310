/*
 * One asset bundle of the manifest: its file, size in bytes, whether it loads at start, the names
 * of the resources in it, and its loading state. ErrorCode tells why its last load failed.
 */
using System.Collections.Generic;
using Elravan.Network;

namespace Elravan.Resources
{
    public class Bundle
    {
        public Bundle(string name, string file, long size, bool preload, List<string> assets)
        {
            Name = name;
            File = file;
            Size = size;
            Preload = preload;
            Assets = assets ?? new List<string>();
        }

        public string Name { get; private set; }

        public string File { get; private set; }

        public long Size { get; private set; }

        public bool Preload { get; private set; }

        public List<string> Assets { get; private set; }

        public bool IsLoaded { get; set; }

        public bool IsLoading { get; set; }

        public float Progress { get; set; }

        public LoaderErrorCode ErrorCode { get; set; }
    }
}
