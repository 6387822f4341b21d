// HtmlTextBox imports these namespaces; nothing in them is used yet, so they are only declared
// here for its using directives to resolve.

namespace Elrora.Reflection
{
}

namespace Elrora.Security
{
}

namespace Win32
{
}
