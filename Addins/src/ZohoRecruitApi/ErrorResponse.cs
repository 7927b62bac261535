namespace Addins.ZohoRecruitApi
{
    /// <summary>The error body the Zoho Recruit API answers with: {"status","code","message","details"}.</summary>
    public class ErrorResponse
    {
        public string Status { get; set; }

        public string Code { get; set; }

        public string Message { get; set; }

        public object Details { get; set; }
    }
}
