namespace Device.VeldeDor.Client.RestDTO
{
    // Request and answer shapes of the REST client's list calls (get_extensions_list,
    // get_account_list); nothing reads their fields.
    public class GetExtensionsListRequestDto
    {
    }

    public class ExtensionsListDto
    {
    }

    public class GetAccountListRequestDto
    {
    }

    public class GetAccountListResponseDto
    {
    }
}
