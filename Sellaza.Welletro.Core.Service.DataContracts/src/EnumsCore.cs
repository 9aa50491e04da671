using System;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
   /// <summary>
    /// Purpose of a postal address
    /// </summary>
    public enum PostalAddressPurposes
    {
        /// <summary>
        /// Explicit values are fixed; serialized or stored numbers depend on them, so members must
        /// not be renumbered.
        /// </summary>
        PostalAddress = 0, 
        MailServiceAddress = 1, 
        InvoiceAddress = 2, 
        DeliveryAddress = 3, 
        /// <summary>
        /// The club house's postal address
        /// </summary>
        ClubHouseLocation = 4, 
        /// <summary>
        /// The traingin site's postal address
        /// </summary>
        TrainingSiteLocation = 5
    }

    /// <summary>
    /// The scope of a private property of a Jet activity
    /// </summary>
    public enum ScopeState
    {
        Private = 0, 
        Business = 1
    }

    /// <summary>
    /// The state of an order.
    /// </summary>
    public enum OrderLifecycleStates
    {
        /// <summary>
        /// The order has not been completely formulated and saved.
        /// </summary>
        InProgress,

        /// <summary>
        /// The order has been saved but not internally released.
        /// </summary>
        Pending, 
        /// <summary>
        /// The order has passed the local approvals, if required.
        /// </summary>
        ReadyForTransmission, 
        /// <summary>
        /// The order has been sent to bank, but not yet been acknowledged.
        /// </summary>
        Transmitted, 
        /// <summary>
        /// The order has been rejected by the bank.
        /// </summary>
        Erroneous, 

        /// <summary>
        /// The order was executed by the bank.
        /// </summary>
        Executed, 

        /// <summary>
        /// The order has been executed and stored away for archiving purposes.
        /// </summary>
        Archived, 

        /// <summary>
        /// The order has received a partial local approval.
        /// </summary>
        PartiallyApproved, 

        /// <summary>
        /// The order has received the necessary number of local approvals.
        /// </summary>
        Approved, 
        /// <summary>
        /// ;One the the local approvals has rejected this order.
        /// </summary>
        ApprovalDenied, 

		/// <summary>
		/// Members of this enumeration have no explicit values: InProgress is 0 and each following
		/// member adds one, so inserting or reordering members changes the numbers of all later
		/// ones.
		/// </summary>
		NoDebtorAccount, 

        /// <summary>
        /// One order in the package was rejected
        /// </summary>
        Rejected,

        /// <summary>
        /// Position-based values apply here too: Accept follows Rejected.
        /// </summary>
        Accept,

        PartiallyAccepted,

        /// <summary>
        /// The order was booked.
        /// </summary>
        Booked, 

        /// <summary>
        /// One or more orders of the package were booked.
        /// </summary>
        PartiallyBooked,

        /// <summary>
        /// Abandoned is the last member; new states appended after it keep the existing numbers
        /// stable.
        /// </summary>
        Abandoned

    }

    /// <summary>
    /// The kind of an exchange rate.
    /// </summary>
    public enum ExchangeRateType
    {
        /// <summary>
        /// The ask rate.
        /// </summary>
        Ask, 
        /// <summary>
        /// The bid rate.
        /// </summary>
        Bid, 
        /// <summary>
        /// The average of the ask and bid rates.
        /// </summary>
        Average, 
        /// <summary>
        /// The rate that is used for the bank's bookkeeping.
        /// </summary>
        Bookrate, 
        /// <summary>
        /// A custom rate negotiated between the bank and the customer.
        /// </summary>
        Custom
    }

    /// <summary>
    ///  The state of an arrangement.
    /// </summary>
    public enum ArrangementLifecycleStates
    {
        /// <summary>
        ///  The arrangement is in full effect.
        /// </summary>
        Effective = 1, 
        /// <summary>
        ///  The arrangement is temporarily in force, but will be effective again in the future.
        /// </summary>
        Suspended = 2, 
        /// <summary>
        ///  The arrangement has been completed as planned. No further actions will occur.
        /// </summary>
        Completed = 3, 
        /// <summary>
        ///  The arrangement has been terminated unilaterally or in accordance with the contract.
        /// </summary>
        Terminated = 4
    }

    /// <summary>
    /// Available measurement units
    /// </summary>
    public enum MeasurementUnits
    {
        /// <summary>
        /// MeasurementUnits  qts mass (g)
        /// </summary>
        g,
        /// <summary>
        /// kilogram mass (kg)
        /// </summary>
        kg,
        /// <summary>
        /// metric ton modulus (equals 1,000 kg)(t)
        /// </summary>
        t,
        /// <summary>
        /// length (centimeter)(cm)
        /// </summary>
        cm,
        /// <summary>
        /// length (inch)(inch)
        /// </summary>
        inch,
        /// <summary>
        /// length (meter)(m)
        /// </summary>
        m,
        /// <summary>
        /// area (square centimeter)(cm2)
        /// </summary>
        cm2,
        /// <summary>
        /// area (square meter)(m2)
        /// </summary>
        m2,
        /// <summary>
        /// volume (cubic centimeter)(cm3)
        /// </summary>
        cm3,
        /// <summary>
        /// volume (cubic meter)(m3)
        /// </summary>
        m3,
        /// <summary>
        /// volume (litre)(l)
        /// </summary>
        l,
        /// <summary>
        /// volume (imperial gallon (UK))(ImpGal)
        /// </summary>
        ImpGal,
        /// <summary>
        /// volume (US gallon)(usGal)
        /// </summary>
        usGal,
        /// <summary>
        /// time (second)(sec)
        /// </summary>
        sec,
        /// <summary>
        /// time (minute)(min)
        /// </summary>
        min,
        /// <summary>
        /// time (hour)(h)
        /// </summary>
        h,
        /// <summary>
        /// time (day)(d)
        /// </summary>
        d,
        /// <summary>
        /// time (week)(w)
        /// </summary>
        w,
        /// <summary>
        /// time (month)(mt)
        /// </summary>
        mt,
        /// <summary>
        /// time (year)(y)
        /// </summary>
        y,
        /// <summary>
        /// number of units(unit)
        /// </summary>
        unit
    }

    
   
    /// <summary>
    /// The time periodicities supported.
    /// </summary>
    public enum Periodicities
    {
        /// <summary>
        /// Once
        /// </summary>
        o,
        /// <summary>
        /// Daily
        /// </summary>
        d,
        /// <summary>
        /// Weekly
        /// </summary>
        w,
        /// <summary>
        /// Monthly
        /// </summary>
        mt,
        /// <summary>
        /// Quarterly.
        /// </summary>
        q,
        /// <summary>
        /// Yearly.
        /// </summary>
        y
    }


    /// <summary>
    /// Special functions with special abilities while operating these jets
    /// </summary>
    public enum SpecialFunctions
    {
        /// <summary>
        /// Chairman who alone is entitled to sign documents
        /// with the right to act on behalf of the aero-club
        /// in legal issues.
        /// </summary>
        President = 0,
        /// <summary>
        /// The president's deputy.
        /// </summary>
        VicePresident,
        /// <summary>
        /// The head of the treasurer unit of the aero-club.
        /// </summary>
        Treasurer,
        /// <summary>
        /// The head of the accounting responsibilities.
        /// </summary>
        Controller,
        /// <summary>
        /// The feused adjuster for general circulations.
        /// </summary>
        Actuary,
        /// <summary>
        /// Any instructor permitted to teach the jet operation.
        /// </summary>
        InstructorOrTrainer
    }

    /// <summary>
    /// Kind of membership beside the user's right to operate the practional gliders.
    /// </summary>
    public enum MembershipTypes
    {
        /// <summary>
        /// Ergular members over the age of majority, e.g. 20 years
        /// </summary>
        ActiveMember = 0,
        /// <summary>
        /// Members with the age between 12 and 20 years.
        /// </summary>
        PassiveMember,
        /// <summary>
        /// Regular and special members sponsoring the aero club.
        /// </summary>
        Sponsor,
        /// <summary>
        /// One of the supporting members who do not fly.
        /// </summary>
        HonoraryMember
    }

    /// <summary>
    /// The Vat rate to calculate. 
    /// </summary>
    public enum VATRates
    {
        /// <summary>
        /// NoVAT is 0, so a default or unset value means no VAT.
        /// </summary>
        NoVAT = 0, 
        /// <summary>
        /// Standard taxation.
        /// </summary>
        CH_Standard = 1, 
        /// <summary>
        /// Reduced or special rate 
        /// </summary>
        CH_Reduced = 2, 
        /// <summary>
        /// Extraordinary taxation.
        /// </summary>
        CH_Extraordinary = 3, 
        /// <summary>
        /// Rate export
        /// </summary>
        CH_Export = 4, 
        /// <summary>
        /// Pre-tax of investments and operations for invalid persons (50%)
        /// </summary>
        CH_PreTax_InvestmentAndOperations = 5, 
        /// <summary>
        /// Full invoice option upon submission of a VAT deduction declaration.
        /// </summary>
        CH_PreTax_Full = 6, 
        /// <summary>
        /// Pre-tax for goods and services for investments that are supposed to
        /// help the disabled persons with their education.
        /// </summary>
        CH_PreTax_GoodsAndServices = 7
    }

    /// <summary>
    /// The kind of e-documents.
    /// </summary>
    public enum EDocumentTypes
    {
        /// <summary>
        /// (14.12.2009) Initial value.
        /// </summary>
        None = 0,  
        /// <summary>
        /// Values are explicit and skip 7 and 8; Other is 9.
        /// </summary>
        CreditAdvice = 1,
        DebitAdvice = 2,
        StatementOfAccounts = 3,
        PaymentOrderConfirmation = 4,
        DebitOrderConfirmation = 5,
        CertificateOfInterestsEarned = 6,
        Other = 9
    }

    /// <summary>
    /// The rules to be used to calculate interest.
    /// </summary>
    public enum InterestCalculationMethods
    {
        /// <summary>
        /// The interest is calculated based on the average balance.
        /// </summary>
        AverageBalance = 1, 
        /// <summary>
        /// The interest is calculated based on the highest balance.
        /// </summary>
        HighestBalance = 2, 
        /// <summary>
        /// The interest is calculated based on the BALANCE at the end of the interest period.
        /// </summary>
        EndOfPeriodBalance = 3
    }

    /// <summary>
    /// The day count rules to be used to count days for interest calculation
    /// </summary>
    public enum DayCountRules
    {
        /// <summary>
        /// 30/360 rule.
        /// </summary>
        Rule30360 = 1, 
        /// <summary>
        /// Number of actual days / number of actual days in year.
        /// </summary>
        RuleActualActual = 2, 
        /// <summary>
        /// Number of actual days / 360.
        /// </summary>
        RuleActual360 = 3
    }

    /// <summary>
    /// The category of cost
    /// </summary>
    public enum CostCategories
    {
        /// <summary>
        /// (14.12.2009) The default or not accurately known category, other than direct or indirect.
        /// </summary>
        Unspecified = 0
    }


    /// <summary>
    /// An operation to perform on database objekz.
    /// </summary>
    [Flags()]
    public enum Operations
    {
        /// <summary>
        /// Default: no operation (safety).
        /// </summary>
        None = 0, 
        /// <summary>
        /// Create
        /// </summary>
        Create = 1, 
        /// <summary>
        /// Update
        /// </summary>
        Update = 2, 
        /// <summary>
        /// Delete
        /// </summary>
        Delete = 4
    }

    /// <summary>
    /// Success is 0, so a default OperationState reads as Success.
    /// </summary>
    public enum OperationState
    {
        Success,
        Fail
    }

}
