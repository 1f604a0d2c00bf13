/*
 * Pairs a raw form value with the way it is converted; Arti.Model_FieldTypeAndValueToSql maps each
 * FormGetType to a database parameter type, with String as the default.
 */
namespace Web.Model.Admin
{
    /// <summary>表单取值方式与值
    /// </summary>
    public class ReadFormTypeValue
    {
        public FormGetType FormType { get; set; } = FormGetType.String;
        public string FormValue { get; set; } = "";

        public enum FormGetType
        {
            String,
            FormTextDate,
            FormInputRadio,
            FormDateTime,
            sysvalue
        }
    }
}
