// 页面引用了这些命名空间（using），其中没有被调用的类型；标记类型让命名空间存在。
namespace VelbeVio.Window.Form.Text { public static class FormText { } }
namespace VelbeVio.Window.Form.Combo { public static class FormCombo { } }
namespace VelbeVio.Window.Form.Radio { public static class FormRadio { } }
