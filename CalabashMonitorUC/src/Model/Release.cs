using GalriVia.Model.Serialize;

namespace Calabash.Monitor.UC.Model
{
    class UpdateResp : JsonSerialize
    {
        public int Code { get; set; }

        public UpdateContent Content { get; set; }

    }

    class UpdateContent : JsonSerialize
    {
        public System.Collections.Generic.IList<UpdateCell> List { get; set; }
    }

    class UpdateCell : JsonSerialize
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool HasUpdate { get; set; }
        public string URL { get; set; }
        public string Dir { get; set; }
        public int FileType { get; set; }
    }

    enum VersionType
    {
        Old = 1,
        New,
    }
}
