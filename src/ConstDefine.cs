/// <summary>
/// Lists icon names for dynamic rich text in one shared static array, which any code can reassign.
/// </summary>
public class ConstDefine
{
    /**
     * 动态富文本图标定义
     */
    public static string[] dynamicRichText = { "icon_gold", "icon_hard_currency" };
}
