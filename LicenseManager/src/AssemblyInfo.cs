using System.Runtime.CompilerServices;

// The tests reach the program's internal members (tests/LicenseManager).
[assembly: InternalsVisibleTo("Tests")]
