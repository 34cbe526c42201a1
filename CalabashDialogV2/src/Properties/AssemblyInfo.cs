using System.Runtime.CompilerServices;

// 测试替换 FindOBSBLL.IsStop（查找窗口的停止标志是 WPF 类型的字段）
[assembly: InternalsVisibleTo("Tests")]
