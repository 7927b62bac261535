// Namespaces the add-ins import whose types are all gone: Addins.Crm (Zoho/Cache.cs) and
// Microsoft.Xrm.Sdk (MaxImmoAPI.cs, nothing of it used).
namespace Addins.Crm
{
}

namespace Microsoft.Xrm.Sdk
{
}
