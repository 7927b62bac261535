// Stand-in data for the UcServer stand-in (replaces the UcServer PBX's user, device, address book and message tables).
// The server reads this XML unless the environment variable UCSERVER_DATA names another file of the same form.
namespace StubServers.UcServer
{
    internal static class UcServerData
    {
        public const string Default = @"<UcServer ExternalAnswerDelayMs='1500'>
  <Policy Id='P1' Agent='1' ViewAb='1' History='1' Forward='1' Control='1' OtherHistory='0' EditOwn='1' Pickup='1' Presence='1' />
  <Equipment Id='E1' LocalArea='3120' LocationCountry='31' />
  <User Id='U1' Username='alice' Password='alice123' Name='Alice Archer' Email='alice@example.test' Department='Sales' Ddi='+31205550201' DeskDevice='201' MobileDevice='601' PolicyId='P1' />
  <User Id='U2' Username='bob' Password='bob123' Name='Bob Baker' Email='bob@example.test' Department='Support' Ddi='' DeskDevice='202' PolicyId='P1' />
  <User Id='U3' Username='carol' Password='carol123' Name='Carol Chen' Email='carol@example.test' Department='Support' Ddi='+31205550203' DeskDevice='203' PolicyId='P1' />
  <Device Id='D201' ShortName='201' Name='Alice desk' Department='Sales' EquipmentId='E1' />
  <Device Id='D601' ShortName='601' Name='Alice mobile' Department='Sales' EquipmentId='E1' />
  <Device Id='D202' ShortName='202' Name='Bob desk' Department='Support' EquipmentId='E1' />
  <Device Id='D203' ShortName='203' Name='Carol desk' Department='Support' EquipmentId='E1' />
  <Device Id='D299' ShortName='299' Name='Meeting room' Department='' EquipmentId='E1' Hide='1' />
  <Company Id='K1' Company='Northwind Traders' Type='Customer' Web='northwind.example' Street='Stationsplein 1' Town='Utrecht' PostalCode='3511 ED'>
    <Contact Id='K1-1' Contact='Nora North' Phone1='+31305550101' Email='nora@northwind.example' />
    <Contact Id='K1-2' Contact='Frank Fields' Phone1='+31305550102' Phone2='+31612340102' Email='frank@northwind.example' />
  </Company>
  <Company Id='K2' Company='Delta Dairy' Type='Supplier' Town='Gouda' Phone1='+31182555000'>
    <Contact Id='K2-1' Contact='Dave Outside' Phone1='+31201234567' Email='dave@delta.example' Notes='Milk deliveries' />
  </Company>
  <Message Id='M1' UserId='U1' FromTel='+31305550101' FromName='Nora North' Time='2024/05/13 09:12' Text='Nora North: please call back about the May order' />
  <Message Id='M2' UserId='U1' FromTel='202' FromName='Bob Baker' Time='2024/05/13 10:40' Text='Bob Baker: the meeting room is booked at 3' />
</UcServer>";
    }
}
