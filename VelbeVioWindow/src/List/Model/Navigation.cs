/*
 * Holds the list title, which ListGrid writes above the grid only when it is non-empty.
 */
namespace VelbeVio.Window.List.Model
{
    /// <summary>
    /// 列表标题栏
    /// </summary>
    public class Navigation
    {
        public string _NavigationName { get; set; } = "";
    }
}
