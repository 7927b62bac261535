namespace Device.Xsi.Client
{
    public partial class Response
    {
        /// <summary>
        /// Any 2xx status counts as success; 199 and 300 both fail.
        /// </summary>
        public bool Succeded => statusCode >= 200 && statusCode < 300;
    }
}
