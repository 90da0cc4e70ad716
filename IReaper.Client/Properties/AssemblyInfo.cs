using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("IReaper.Tests")]
[assembly: InternalsVisibleTo("IReaper")]
