using GalriVia.Model.Protocol;

namespace CalabashDialogV2.BLL
{
    public partial class DialogBLL
    {
        /// <summary>
        /// 选中平台后的连接提示：弹幕只能连接有平台编号（PlatformsMapping）的平台，其余平台显示提示
        /// </summary>
        public static void ModifyConnectTipDisplayFlag(UniqueRoom room, ref bool show, ref string tip)
        {
            show = room != null && !string.IsNullOrEmpty(room.PlatformId) && PlatformsMapping.GetPlatformCellByPlatformID(room.PlatformId) == null;
            tip = show ? "该平台暂不支持弹幕连接" : "";
        }
    }
}
