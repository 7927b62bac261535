namespace IXRIRIX.Common.Application
{
    /// <summary>
    /// The running program: a soft restart rebuilds everything below the process; End quits.
    /// </summary>
    public interface IApplication
    {
        void SoftRestart();

        void End();
    }
}
