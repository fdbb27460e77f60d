// Stand-in: XNA 4's Microsoft.Xna.Framework.Net and Microsoft.Xna.Framework.Storage namespaces,
// which MonoGame does not have. The game imports both and uses no type from them, so they are
// declared empty here only to let those using lines compile.
namespace Microsoft.Xna.Framework.Net
{
}

namespace Microsoft.Xna.Framework.Storage
{
}
