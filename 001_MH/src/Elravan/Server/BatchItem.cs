/*
 * One executed shared-logic command as the server replays it: its id, the time it ran (server
 * milliseconds), its name and JSON arguments, the hash of the state after it, and a description
 * of its changes.
 */
using JsonFx.Json;

namespace Elravan.Server
{
    public class BatchItem
    {
        public BatchItem(int id, long time, string name, string args, int hash, string changesDescription)
        {
            Id = id;
            Time = time;
            Name = name;
            Args = args;
            Hash = hash;
            ChangesDescription = changesDescription;
        }

        [JsonName("id")]
        public int Id { get; private set; }

        [JsonName("time")]
        public long Time { get; private set; }

        [JsonName("name")]
        public string Name { get; private set; }

        [JsonName("args")]
        public string Args { get; private set; }

        [JsonName("hash")]
        public int Hash { get; private set; }

        [JsonName("changes")]
        public string ChangesDescription { get; private set; }
    }
}
