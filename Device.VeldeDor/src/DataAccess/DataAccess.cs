// The device imports this namespace; nothing in it is used.
namespace Device.VeldeDor.DataAccess
{
}
