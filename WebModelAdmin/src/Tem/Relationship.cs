/*
 * Holds one relationship row of list ID, ID, type and page, all strings that start empty, set
 * either through the setters or through the four-argument constructor.
 */
using System;

namespace Web.Model.Admin.Tem
{
    public class Relationship
    {
        public Relationship()
        { }

        /// <summary>
        /// Arguments come in the order listid, id, type, page, matching the fields; a swapped pair
        /// still compiles, since all four are strings.
        /// </summary>
        public Relationship(string listid, string id, string type, string page)
        {
            this.listid = listid;
            this.id = id;
            this.type = type;
            this.page = page;
        }

        private string listid = "";
        private string id = "";
        private string type = "";
        private string page = "";

        /// <summary>
        /// ID
        /// </summary>
        public string ListID
        {
            get { return listid; }
            set { listid = value; }
        }

        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Page
        {
            get { return page; }
            set { page = value; }
        }
    }
}
