/*
 * Persists a single Copyed flag as JSON in a fixed file under the application data folder.
 * Creating an instance makes sure the folder exists so Save can write the file. Deserialize()
 * loads the flag back from that file, and Save writes the current value.
 */
using GalriVia.Model.Serialize;
using GalriVia;
using System;

namespace CalabashDialogV2.Model
{
    class ChromeCopyFlagModel : IJsonSerialize
    {
        /// <summary>
        /// Same folder the constructor creates, plus the file name.
        /// </summary>
        private static readonly String PATH = System.IO.Path.Combine(
                                       DirectoryBLL.GetApplicationDataFolder(),
                                       "Calabash", "DanmuPro",
                                       "ChromeCopy",
                                       "CopyFlag.json");
        public ChromeCopyFlagModel()
        {
            CreateFloder();
        }
        private void CreateFloder()
        {
            DirectoryBLL.CreateFolder(
                                        System.IO.Path.Combine(
                                        DirectoryBLL.GetApplicationDataFolder(),
                                        "Calabash", "DanmuPro",
                                        "ChromeCopy"
                                        )
                                        , System.IO.FileAttributes.Normal);
        }

        public Boolean Copyed
        {
            get;
            set;
        }

        public string Serialize()
        {
            return SerializeJson<ChromeCopyFlagModel>.ConvertJson(this);
        }

        public void Deserialize(string text)
        { 
        }
        public void Deserialize()
        {
            String jsonStr = FileIO.ReadFromFile(PATH, false);
            // When the file is empty or cannot be parsed, Copyed keeps its current value, which is
            // false for a new instance.
            if (String.IsNullOrEmpty(jsonStr))
            {
                return;
            }
            ChromeCopyFlagModel v = SerializeJson<ChromeCopyFlagModel>.Instance(jsonStr);
            if (v == null)
            {
                return;
            }
            this.Copyed = v.Copyed;
        }

        public void Save() {
            FileIO.Write2File(PATH, this.Serialize(), false);
        }
    }
}
