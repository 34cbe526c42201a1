using GalriVia.Model.Serialize;

namespace Calabash.Monitor.UC.Model
{
    class ModuleCell : JsonSerialize
    {
        public string Name { get; set; }
        public Version Version { get; set; }
        public string Directory { get; set; }
        public bool IsEnable { get; set; }

        internal ModuleCell()
        {
            Name = "";
            Version = new Version();
            Directory = "";
            IsEnable = false;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            if (GetType() != obj.GetType()) { return false; }
            return (obj as ModuleCell).GetHashCode() == GetHashCode();
        }

        public override int GetHashCode()
        {
            return string.Format("{0}|{1}", Name, Version.Code).GetHashCode();
        }
    }

    class Modules : JsonSerialize
    {
        public System.Collections.Generic.IList<ModuleCell> ModuleList { get; set; }
        public Modules() { }
    }
}
