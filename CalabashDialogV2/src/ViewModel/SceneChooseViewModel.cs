/*
 * Provides the remove-scene and add-scene commands for scene tabs. Both commands take the clicked
 * TextBlock and walk up one fixed layout: Grid, Border, Grid, then through TemplatedParent to the
 * TabItem, then TabControl, Grid, StackPanel and three Grids. The walk must end at the owning
 * DialogChoosePlatform, on which the command calls RemoveSceneByGuid or AddNewScene. If any step
 * has another type or no parent, the command does nothing and raises no error. Changing the tab
 * template or the dialog's layout therefore stops these commands without any warning.
 */
namespace CalabashDialogV2.ViewModel
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Microsoft.Practices.Prism.Commands;

    public class SceneChooseViewModel
    {
        /// <summary>
        /// Each read returns a new command, and the scene to remove is identified by the Tag of the
        /// TabItem that contains the clicked TextBlock.
        /// </summary>
        public ICommand SceneRemove
        {
            // 删除命令
            get
            {
                return new DelegateCommand<object>(obj =>
                {
                    // The command parameter must be a TextBlock: any other object gives null here,
                    // and the Parent read on the next line then throws.
                    var button = obj as TextBlock;
                    // Each level checks the parent's type with is before casting with as, so a
                    // mismatch ends the walk quietly instead of throwing.
                    if (button.Parent != null && button.Parent is Grid)
                    {
                        var grid = button.Parent as Grid;
                        if (grid.Parent != null && grid.Parent is Border)
                        {
                            var border = grid.Parent as Border;
                            if (border.Parent != null && border.Parent is Grid)
                            {
                                var grid2 = border.Parent as Grid;
                                // This step uses TemplatedParent rather than Parent because the
                                // Grid belongs to the TabItem's control template, and template
                                // elements reach their control only through TemplatedParent.
                                if (grid2.TemplatedParent != null && grid2.TemplatedParent is TabItem)
                                {
                                    var tabItem = grid2.TemplatedParent as TabItem;
                                    if (tabItem.Parent != null && tabItem.Parent is TabControl)
                                    {
                                        var tabControl = tabItem.Parent as TabControl;
                                        // Removal proceeds only when the TabControl holds more
                                        // than two items: with three tabs a scene can be removed,
                                        // while with two the command does nothing.
                                        if (tabControl != null && tabControl.Items != null && tabControl.Items.Count > 2)
                                        {
                                            // From here the walk leaves the tab control and climbs
                                            // the dialog's own layout through a Grid, a StackPanel
                                            // and three nested Grids.
                                            if (tabControl.Parent != null && tabControl.Parent is Grid)
                                            {
                                                var grid3 = tabControl.Parent as Grid;
                                                if (grid3.Parent != null && grid3.Parent is StackPanel)
                                                {
                                                    var stackPanel = grid3.Parent as StackPanel;
                                                    if (stackPanel.Parent != null && stackPanel.Parent is Grid)
                                                    {
                                                        var grid4 = stackPanel.Parent as Grid;
                                                        if (grid4.Parent != null && grid4.Parent is Grid)
                                                        {
                                                            var grid5 = grid4.Parent as Grid;
                                                            if (grid5.Parent != null && grid5.Parent is Grid)
                                                            {
                                                                var grid6 = grid5.Parent as Grid;
                                                                // The sixth Grid's direct parent must be the
                                                                // DialogChoosePlatform itself, and any other
                                                                // ancestor type leaves the command without effect.
                                                                if (grid6.Parent != null && grid6.Parent is DialogChoosePlatform)
                                                                {
                                                                    var dialog = grid6.Parent as DialogChoosePlatform;
                                                                    if (dialog != null)
                                                                    {
                                                                        // The Tag is turned into a string with ToString and
                                                                        // passed as the scene's guid, so every scene tab
                                                                        // must have its Tag set; a null Tag throws here.
                                                                        dialog.RemoveSceneByGuid(tabItem.Tag.ToString());
                                                                        return;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                });
            }
        }
        /// <summary>
        /// Follows the same path as SceneRemove and needs the same TextBlock parameter, but it
        /// checks no tab count. It calls AddNewScene with no argument, so the clicked tab is used
        /// only to find the dialog.
        /// </summary>
        public ICommand AddNewScene
        {
            get
            {
                return new DelegateCommand<object>(obj =>
                {
                    var button = obj as TextBlock;
                    if (button.Parent != null && button.Parent is Grid)
                    {
                        var grid = button.Parent as Grid;
                        if (grid.Parent != null && grid.Parent is Border)
                        {
                            var border = grid.Parent as Border;
                            if (border.Parent != null && border.Parent is Grid)
                            {
                                var grid2 = border.Parent as Grid;
                                if (grid2.TemplatedParent != null && grid2.TemplatedParent is TabItem)
                                {
                                    var tabItem = grid2.TemplatedParent as TabItem;
                                    if (tabItem.Parent != null && tabItem.Parent is TabControl)
                                    {
                                        var tabControl = tabItem.Parent as TabControl;
                                        // Only the presence of the item collection is checked, so
                                        // a scene can be added whatever the number of tabs.
                                        if (tabControl != null && tabControl.Items != null)
                                        {
                                            if (tabControl.Parent != null && tabControl.Parent is Grid)
                                            {
                                                var grid3 = tabControl.Parent as Grid;
                                                if (grid3.Parent != null && grid3.Parent is StackPanel)
                                                {
                                                    var stackPanel = grid3.Parent as StackPanel;
                                                    if (stackPanel.Parent != null && stackPanel.Parent is Grid)
                                                    {
                                                        var grid4 = stackPanel.Parent as Grid;
                                                        if (grid4.Parent != null && grid4.Parent is Grid)
                                                        {
                                                            var grid5 = grid4.Parent as Grid;
                                                            if (grid5.Parent != null && grid5.Parent is Grid)
                                                            {
                                                                var grid6 = grid5.Parent as Grid;
                                                                if (grid6.Parent != null && grid6.Parent is DialogChoosePlatform)
                                                                {
                                                                    var dialog = grid6.Parent as DialogChoosePlatform;
                                                                    if (dialog != null)
                                                                    {
                                                                        dialog.AddNewScene();
                                                                        return;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                });
            }
        }
    }
}
