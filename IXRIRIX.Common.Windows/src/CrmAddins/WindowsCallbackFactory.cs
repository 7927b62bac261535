namespace IXRIRIX.Common.Windows.CrmAddins
{
    /// <summary>
    /// What an add-in is given to have its callbacks delivered on this platform. The program
    /// registers one for the whole process and the test app passes it to the add-ins it creates;
    /// nothing asks it for a callback yet.
    /// </summary>
    public interface ICallbackFactory
    {
    }

    /// <summary>The callback factory of the desktop platform.</summary>
    public class WindowsCallbackFactory : ICallbackFactory
    {
    }
}
