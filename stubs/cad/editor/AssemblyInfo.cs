// Stand-in: the host program (the CAD's executable) and the tests reach the native stand-in's internals.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Host")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
