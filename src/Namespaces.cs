// Namespaces that files name in their using directives but take no type from (UICommuLayout).
namespace Process { }
namespace Bgm { }
