// Stands in for the SimpleSQL and Priveza plug-ins: the game only names their namespaces in `using` lines.
namespace SimpleSQL { }
namespace Priveza { }
