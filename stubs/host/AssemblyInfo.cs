// Stand-in for the CAD host program: the tests run it in their own process.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
