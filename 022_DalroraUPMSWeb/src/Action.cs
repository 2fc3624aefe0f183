// 页面引用的 Dalrora.UPMS.Components.Action 命名空间（其中没有页面用到的类型）
namespace Dalrora.UPMS.Components.Action
{
}
