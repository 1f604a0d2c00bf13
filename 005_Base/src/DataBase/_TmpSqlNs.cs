namespace Base.Sql { internal static class TmpSqlNamespaceMarker { } }
