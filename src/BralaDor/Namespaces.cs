// Namespaces that the scripts name in a using directive but take no type from.
namespace BralaDor.Common { }
namespace BralaDor.Entity { }
