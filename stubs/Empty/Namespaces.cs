// Stand-in for the EasyMobile and DataCenterForCZ plug-ins: StoreEventLinstener only imports them (nothing used, not rebuilt).
namespace EasyMobile
{
    // Placeholder: C# needs a type in a namespace for `using EasyMobile;` to resolve.
    internal static class Placeholder { }
}

namespace DataCenterForCZ
{
    // Placeholder: C# needs a type in a namespace for `using DataCenterForCZ;` to resolve.
    internal static class Placeholder { }
}
