/*
 * Declares a class named Shared with no members.
 */
namespace Device.NetSapiens
{
    class Shared
    {
    }
}
