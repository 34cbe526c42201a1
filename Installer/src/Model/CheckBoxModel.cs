using System.Collections.Generic;
using System.Windows.Controls;

namespace Installer.Model
{
    public class CheckBoxModel : CheckBox
    {
        public string Id { get; set; }
        public string Alias { get; set; }
        public string Download { get; set; }
        public DirModel Dir { get; set; }
    }

    public class CheckBoxPlugin : CheckBoxModel
    {
        public List<RelevantModel> SoilList { get; set; }
    }

    public class CheckBoxSoil : CheckBoxModel
    {
        //勾选了该素材的插件数
        public int Reference { get; set; }
    }
}
