namespace VelbeVio.Window.Model
{
    // <summary>
    // 节点菜单
    // </summary>
    public class M_TabMenu
    {

    }
}
