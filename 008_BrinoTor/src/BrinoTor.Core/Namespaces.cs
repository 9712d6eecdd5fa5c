// Namespaces named by usings whose types nothing uses.
namespace BrinoTor.Core.Repositories { }
namespace BrinoTor.Core.Logging { }
namespace MivoTor.Database.Attribute { }
namespace MivoTor.Database.Execute { }
namespace MivoTor.Database.SQLClient { }
