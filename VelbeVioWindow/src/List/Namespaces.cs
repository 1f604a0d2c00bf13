// 页面引用了这些命名空间（using），其中没有被调用的类型；标记类型让命名空间存在。
namespace VelbeVio.Window.List.Tree { public static class ListTree { } }
namespace VelbeVio.Window.List.DragDrop { public static class ListDragDrop { } }
namespace VelbeVio.Window.List.Form { public static class ListForm { } }
