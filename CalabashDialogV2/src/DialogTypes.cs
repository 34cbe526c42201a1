namespace CalabashDialogV2
{
    /// <summary>
    /// 对话框标记接口
    /// </summary>
    public interface IDialog
    {
    }

    /// <summary>
    /// 拾色器、字体选择的结果；关闭窗口（×）时为默认值 Cancel
    /// </summary>
    public enum DialogResult
    {
        Cancel,
        OK
    }

    /// <summary>
    /// 场景栏模式：不显示、单场景、多场景
    /// </summary>
    public enum SceneModel
    {
        None,
        Single,
        Multiple
    }

    /// <summary>
    /// 确定按钮的启动状态
    /// </summary>
    public enum StartingStatus
    {
        UnStart,
        Starting
    }

    /// <summary>
    /// 反馈提交后的回调，data 为服务器返回内容（请求失败时为空字符串）
    /// </summary>
    public delegate void FeedbackResponeHandler(object sender, string data);
}
