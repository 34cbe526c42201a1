/*
 * Exposes the command bound to a room label's remove action, and every read of RemoveLabel builds
 * a new DelegateCommand.
 */
namespace CalabashDialogV2.ViewModel
{
    using System.Windows.Input;
    using Microsoft.Practices.Prism.Commands;

    /// <summary>
    /// 房间标签viewmodel
    /// </summary>
    public class RoomLabelViewModel
    {
        public ICommand RemoveLabel
        {
            // 删除命令
            get
            {
                return new DelegateCommand<object>(obj =>
                {
                });
            }
        }
    }
}
