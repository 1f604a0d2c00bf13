/*
 * Holds one selectable option as display text, stored value and group name, each a string that
 * starts empty.
 */
namespace Web.Model.Admin.Content.Model_FieldOption
{
    public partial class Option
    {
        public Option()
        { }

        private string text = "";

        /// <summary>
        /// </summary>	
        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }

        private string _value = "";

        /// <summary>
        /// </summary>	
        public string Value
        {
            get { return this._value; }
            set { this._value = value; }
        }

        /// <summary>
        /// Group starts as "", so an option with no group set has an empty group name rather than
        /// null.
        /// </summary>
        private string group = "";

        /// <summary>
        /// </summary>	
        public string Group
        {
            get { return this.group; }
            set { this.group = value; }
        }
    }
}
