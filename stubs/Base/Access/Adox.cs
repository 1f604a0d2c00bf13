// Stand-in for the Windows-only COM interop assemblies ADOX (Microsoft ADO Ext. for DDL and Security)
// and ADODB (Microsoft ActiveX Data Objects), used by Base.DataBase.OldDb (Access databases).
// Jet/ACE and COM do not exist on Linux/Mono: creating a catalog or opening an ADO connection
// throws PlatformNotSupportedException, which the callers catch or report.
using System;
using System.Collections.Generic;

namespace ADOX
{
    public class Column
    {
        public string Name { get; set; }
    }

    public class Columns : List<Column>
    {
    }

    public class Table
    {
        public string Name { get; set; }
        public Columns Columns { get; } = new Columns();
    }

    public class Tables : List<Table>
    {
    }

    public class Catalog
    {
        public object ActiveConnection { get; set; }
        public Tables Tables { get; } = new Tables();

        public object Create(string ConnectString)
        {
            throw new PlatformNotSupportedException("ADOX (Access) is not available on this platform.");
        }
    }

    public class CatalogClass : Catalog
    {
    }
}

namespace ADODB
{
    public class Connection
    {
        public void Open(string ConnectionString, object UserID, object Password, int Options)
        {
            throw new PlatformNotSupportedException("ADODB (Access) is not available on this platform.");
        }
    }
}
