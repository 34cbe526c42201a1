using GalriVia.Model.Serialize;

namespace Calabash.Monitor.UC.Model
{
    class Version : JsonSerialize
    {
        public int Code { get; set; }
        public int Compatible { get; set; }
        public string Name { get; set; }

        internal Version()
        {
            Code = 0;
            Compatible = 0;
            Name = "";
        }
    }
}
