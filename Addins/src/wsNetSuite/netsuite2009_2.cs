namespace Addins.wsNetSuite {
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.relationships_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum CustomerStage {
    _customer,
    _lead,
    _prospect,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.relationships_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum CustomerStatusStage {
    _customer,
    _lead,
    _prospect,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.customization_2012_2.setup.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum CustomizationAccessLevel {
    _none,
    _edit,
    _view,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.customization_2012_2.setup.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum CustomizationDisplayType {
    _disabled,
    _hidden,
    _inlineText,
    _normal,
    _showAsList,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.customization_2012_2.setup.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum CustomizationDynamicDefault {
    _currentDateTime,
    _currentUser,
    _currentUsersDepartment,
    _currentUsersLocation,
    _currentUsersSupervisor,
    _currentUsersSubsidiary,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.customization_2012_2.setup.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum CustomizationFieldType {
    _checkBox,
    _currency,
    _date,
    _datetime,
    _decimalNumber,
    _document,
    _eMailAddress,
    _freeFormText,
    _help,
    _hyperlink,
    _image,
    _inlineHTML,
    _integerNumber,
    _listRecord,
    _longText,
    _multipleSelect,
    _password,
    _percent,
    _phoneNumber,
    _richText,
    _textArea,
    _timeOfDay,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.customization_2012_2.setup.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum CustomizationFilterCompareType {
    _equal,
    _greaterThan,
    _greaterThanOrEqual,
    _lessThan,
    _lessThanOrEqual,
    _notEqual,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.customization_2012_2.setup.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum CustomizationSearchLevel {
    _none,
    _edit,
    _run,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.demandplanning_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum DayOfTheWeek {
    _sunday,
    _monday,
    _tuesday,
    _wednesday,
    _thursday,
    _friday,
    _saturday,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.demandplanning_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum DemandPlanCalendarType {
    _daily,
    _monthly,
    _weekly,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.demandplanning_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum DemandPlanMonth {
    _april,
    _august,
    _december,
    _february,
    _january,
    _july,
    _june,
    _march,
    _may,
    _november,
    _october,
    _september,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.core_2012_2.platform.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum DurationUnit {
    hour,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.relationships_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum EmailPreference {
    _default,
    _hTML,
    _pDF,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.employees_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum EmployeeAccruedTimeAccrualMethod {
    _lumpSums,
    _perHourWorked,
    _perPayPeriod,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.employees_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum EmployeeCommissionPaymentPreference {
    _accountsPayable,
    _payroll,
    _systemPreference,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.employees_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum EmployeeDirectDepositAccountStatus {
    _active,
    _pending,
    _verifying,
    _failed,
    _inactive,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.employees_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum EmployeePayFrequency {
    _annually,
    _custom,
    _daily,
    _endOfPeriod,
    _everyFourWeeks,
    _everyThreeYears,
    _everyTwoMonths,
    _everyTwoWeeks,
    _everyTwoYears,
    _monthly,
    _never,
    _oneTime,
    _quarterly,
    _startOfPeriod,
    _twiceAMonth,
    _twiceAYear,
    _weekly,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.employees_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum EmployeeUseTimeData {
    _wage,
    _salary,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.relationships_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum EntityGroupDailyTime {
    _1200am,
    _1230am,
    _100am,
    _130am,
    _200am,
    _230am,
    _300am,
    _330am,
    _400am,
    _430am,
    _500am,
    _530am,
    _600am,
    _630am,
    _700am,
    _730am,
    _800am,
    _830am,
    _900am,
    _930am,
    _1000am,
    _1030am,
    _1100am,
    _1130am,
    _noon,
    _1230pm,
    _100pm,
    _130pm,
    _200pm,
    _230pm,
    _300pm,
    _330pm,
    _400pm,
    _430pm,
    _500pm,
    _530pm,
    _600pm,
    _630pm,
    _700pm,
    _730pm,
    _800pm,
    _830pm,
    _900pm,
    _930pm,
    _1000pm,
    _1030pm,
    _1100pm,
    _1130pm,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.relationships_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum EntityGroupDefView {
    _daily,
    _weekly,
    _monthly,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.relationships_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum EntityGroupPeriodSize {
    _10minutes,
    _15minutes,
    _20minutes,
    _30minutes,
    _oneHour,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.relationships_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum EntityGroupType {
    _contact,
    _customer,
    _employee,
    _partner,
    _vendor,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.filecabinet_2012_2.documents.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum FileAttachFrom {
    _computer,
    _web,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.filecabinet_2012_2.documents.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum FileEncoding {
    _autoDetect,
    _shiftJis,
    _utf8,
    _windows1252,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.employees_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum Gender {
    _omitted,
    _female,
    _male,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.core_2012_2.platform.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum GetAllRecordType {
    budgetCategory,
    campaignAudience,
    campaignCategory,
    campaignChannel,
    campaignFamily,
    campaignOffer,
    campaignSearchEngine,
    campaignSubscription,
    campaignVertical,
    costCategory,
    currency,
    leadSource,
    salesTaxItem,
    state,
    supportCaseIssue,
    supportCaseOrigin,
    supportCasePriority,
    supportCaseStatus,
    supportCaseType,
    taxGroup,
    taxType,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.core_2012_2.platform.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum GetCustomizationType {
    crmCustomField,
    customList,
    customRecordType,
    entityCustomField,
    itemCustomField,
    itemNumberCustomField,
    itemOptionCustomField,
    otherCustomField,
    transactionBodyCustomField,
    transactionColumnCustomField,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.core_2012_2.platform.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum GetSelectValueFilterOperator {
    contains,
    @is,
    startsWith,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.common_2012_2.platform.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum GlobalSubscriptionStatus {
    _confirmedOptIn,
    _confirmedOptOut,
    _softOptIn,
    _softOptOut,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.core_2012_2.platform.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum InitializeAuxRefType {
    shippingGroup,
    arAccount,
    apAccount,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.core_2012_2.platform.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum InitializeRefType {
    assemblyItem,
    assemblyBuild,
    cashSale,
    creditMemo,
    customer,
    customerDeposit,
    employee,
    estimate,
    interCompanyTransferOrder,
    invoice,
    location,
    lotNumberedAssemblyItem,
    opportunity,
    purchaseOrder,
    returnAuthorization,
    salesOrder,
    serializedAssemblyItem,
    transferOrder,
    vendor,
    vendorBill,
    vendorReturnAuthorization,
    workOrder,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.common_2012_2.platform.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum IntercoStatus {
    _paired,
    _pending,
    _rejected,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.support_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum IssueTrackCode {
    _never,
    _onAnyChange,
    _whenBaseStatusIsClosed,
    _whenBaseStatusIsOnHold,
    _whenBaseStatusIsOpen,
    _whenBaseStatusIsResolved,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.common_2012_2.platform.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemCostEstimateType {
    _averageCost,
    _custom,
    _derivedFromMemberItems,
    _itemDefinedCost,
    _lastPurchasePrice,
    _preferredVendorRate,
    _purchaseOrderRate,
    _purchasePrice,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.accounting_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemCostingMethod {
    _average,
    _fifo,
    _lifo,
    _standard,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.customization_2012_2.setup.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemCustomFieldItemSubType {
    _both,
    _purchase,
    _sale,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemFulfillmentB13AFilingOptionFedEx {
    _filedElectronically,
    _manuallyAttached,
    _notRequired,
    _summaryReporting,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemFulfillmentExportTypeUps {
    _domesticExports,
    _foreignExports,
    _foreignMilitarySales,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemFulfillmentHomeDeliveryTypeFedEx {
    _appointment,
    _dateCertain,
    _evening,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemFulfillmentMethodOfTransportUps {
    _air,
    _airContainerized,
    _auto,
    _fixedTransportInstallations,
    _mail,
    _passengerHandcarried,
    _pedestrian,
    _rail,
    _railContainerized,
    _roadOther,
    _seaBarge,
    _seaContainerized,
    _seaNoncontainerized,
    _truck,
    _truckContainerized,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemFulfillmentPackageFedExAdmPackageTypeFedEx {
    _bag,
    _barrel,
    _basketOrHamper,
    _box,
    _bucket,
    _bundle,
    _cage,
    _carton,
    _case,
    _chest,
    _container,
    _crate,
    _cylinder,
    _drum,
    _envelope,
    _package,
    _pail,
    _pallet,
    _parcel,
    _pieces,
    _reel,
    _roll,
    _sack,
    _shrinkWrapped,
    _skid,
    _tank,
    _toteBin,
    _tube,
    _unit,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemFulfillmentPackageFedExCodFreightTypeFedEx {
    _cODCharge,
    _noneSelected,
    _orderChargeNet,
    _orderChargeTotal,
    _shippingCharge,
    _totalCharge,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemFulfillmentPackageFedExCodMethodFedEx {
    _any,
    _cash,
    _guaranteedFunds,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemFulfillmentPackageFedExDeliveryConfFedEx {
    _signatureRequired,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemFulfillmentPackageFedExPackagingFedEx {
    _fedExBox,
    _fedEx10kgBox,
    _fedEx25kgBox,
    _fedExEnvelope,
    _fedExPak,
    _fedExTube,
    _yourPackaging,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemFulfillmentPackageFedExSignatureOptionsFedEx {
    _adult,
    _direct,
    _indirect,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemFulfillmentPackageUpsCodMethodUps {
    _cashiersCheckMoneyOrder,
    _checkCashiersCheckMoneyOrder,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemFulfillmentPackageUpsDeliveryConfUps {
    _noneSelected,
    _adultSignatureRequired,
    _deliveryConfirmation,
    _signatureRequired,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemFulfillmentPackageUpsPackagingUps {
    _upsExpressBox,
    _upsLetter,
    _upsPak,
    _upsTube,
    _yourPackaging,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemFulfillmentPackageUspsDeliveryConfUsps {
    _deliveryConfirmation,
    _signatureConfirmation,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemFulfillmentPackageUspsPackagingUsps {
    _parcel,
    _flatRateBox,
    _flatRateEnvelope,
    _smallFlatRateBox,
    _mediumFlatRateBox,
    _largeFlatRateBox,
    _irregularPackage,
    _largePackage,
    _oversizedPackage,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemFulfillmentShipStatus {
    _packed,
    _picked,
    _shipped,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemFulfillmentTermsOfSaleFedEx {
    _fob,
    _cf,
    _cif,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemFulfillmentThirdPartyTypeFedEx {
    _billRecipient,
    _billThirdParty,
    _noneSelected,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.sales_2012_2.transactions.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemFulfillmentThirdPartyTypeUps {
    _consigneeBilling,
    _noneSelected,
    _thirdPartyBilling,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.accounting_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemInvtClassification {
    _a,
    _b,
    _c,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.accounting_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemMatrixType {
    _parent,
    _child,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.accounting_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemOutOfStockBehavior {
    _allowBackOrdersButDisplayOutOfStockMessage,
    _allowBackOrdersWithNoOutOfStockMessage,
    _default,
    _disallowBackOrdersButDisplayOutOfStockMessage,
    _removeItemWhenOutOfStock,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.accounting_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemOverallQuantityPricingType {
    _byLineQuantity,
    _byOverallItemQuantity,
    _byOverallParentQuantity,
    _byOverallScheduleQuantity,
  }
  
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.accounting_2012_2.lists.webservices.netsuite.com")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
  public enum ItemPreferenceCriterion {
    _A,
    _B,
    _C,
    _D,
    _E,
    _F,
  }
}
