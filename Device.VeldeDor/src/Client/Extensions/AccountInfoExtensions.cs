using Device.VeldeDor.Client.RestDTO;

namespace Device.VeldeDor.Client.Extensions
{
    public static class AccountInfoExtensions
    {
        /// <summary>
        /// The account holder's name (first and last name, else the login) and the account number.
        /// </summary>
        public static (string name, string number) GetNameAndNumber(this AccountInfoResponseDto accountInfo)
        {
            var info = accountInfo.Info;
            var name = string.Join(" ", new[] { info.FirstName, info.LastName }).Trim();
            return (name.Length == 0 ? info.Login : name, info.Id);
        }
    }
}
