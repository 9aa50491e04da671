// Designer class of Strings.resx (the resource class this assembly's code reads; the .resx was not in the tree).
namespace ZalroRix.PaymentComponents.PCHousehold {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZalroRix.PaymentComponents.PCHousehold.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string LiquidityPlanning {
            get { return ResourceManager.GetString("LiquidityPlanning", resourceCulture); }
        }

        internal static string String70 {
            get { return ResourceManager.GetString("String70", resourceCulture); }
        }

        internal static string String30 {
            get { return ResourceManager.GetString("String30", resourceCulture); }
        }

        internal static string String31 {
            get { return ResourceManager.GetString("String31", resourceCulture); }
        }

        internal static string String32 {
            get { return ResourceManager.GetString("String32", resourceCulture); }
        }

        internal static string String33 {
            get { return ResourceManager.GetString("String33", resourceCulture); }
        }

        internal static string String34 {
            get { return ResourceManager.GetString("String34", resourceCulture); }
        }

        internal static string String35 {
            get { return ResourceManager.GetString("String35", resourceCulture); }
        }

        internal static string String36 {
            get { return ResourceManager.GetString("String36", resourceCulture); }
        }

        internal static string String37 {
            get { return ResourceManager.GetString("String37", resourceCulture); }
        }

        internal static string String38 {
            get { return ResourceManager.GetString("String38", resourceCulture); }
        }

        internal static string String39 {
            get { return ResourceManager.GetString("String39", resourceCulture); }
        }

        internal static string String52 {
            get { return ResourceManager.GetString("String52", resourceCulture); }
        }

        internal static string String63 {
            get { return ResourceManager.GetString("String63", resourceCulture); }
        }

        internal static string String64 {
            get { return ResourceManager.GetString("String64", resourceCulture); }
        }

        internal static string String65 {
            get { return ResourceManager.GetString("String65", resourceCulture); }
        }

        internal static string String66 {
            get { return ResourceManager.GetString("String66", resourceCulture); }
        }

        internal static string String73 {
            get { return ResourceManager.GetString("String73", resourceCulture); }
        }

        internal static string String74 {
            get { return ResourceManager.GetString("String74", resourceCulture); }
        }

        internal static string String82 {
            get { return ResourceManager.GetString("String82", resourceCulture); }
        }

        internal static string String83 {
            get { return ResourceManager.GetString("String83", resourceCulture); }
        }

        internal static string FinanceMsgLowerGreaterUpperBound {
            get { return ResourceManager.GetString("FinanceMsgLowerGreaterUpperBound", resourceCulture); }
        }

        internal static string LowLiquidity {
            get { return ResourceManager.GetString("LowLiquidity", resourceCulture); }
        }

        internal static string Liquidity {
            get { return ResourceManager.GetString("Liquidity", resourceCulture); }
        }

        internal static string Balance {
            get { return ResourceManager.GetString("Balance", resourceCulture); }
        }

        internal static string DispoBalance {
            get { return ResourceManager.GetString("DispoBalance", resourceCulture); }
        }

        internal static string PlanData {
            get { return ResourceManager.GetString("PlanData", resourceCulture); }
        }

        internal static string ColAccount {
            get { return ResourceManager.GetString("ColAccount", resourceCulture); }
        }

        internal static string ColCurrency {
            get { return ResourceManager.GetString("ColCurrency", resourceCulture); }
        }

        internal static string ColDescription {
            get { return ResourceManager.GetString("ColDescription", resourceCulture); }
        }

        internal static string ColCreditLimit {
            get { return ResourceManager.GetString("ColCreditLimit", resourceCulture); }
        }

        internal static string ColUpperBasicAmount {
            get { return ResourceManager.GetString("ColUpperBasicAmount", resourceCulture); }
        }

        internal static string ColLowerBasicAmount {
            get { return ResourceManager.GetString("ColLowerBasicAmount", resourceCulture); }
        }

        internal static string ColMainCategory {
            get { return ResourceManager.GetString("ColMainCategory", resourceCulture); }
        }

        internal static string ColCategory {
            get { return ResourceManager.GetString("ColCategory", resourceCulture); }
        }

        internal static string ColTotal {
            get { return ResourceManager.GetString("ColTotal", resourceCulture); }
        }

        internal static string ColAmount {
            get { return ResourceManager.GetString("ColAmount", resourceCulture); }
        }

        internal static string ColNextTime {
            get { return ResourceManager.GetString("ColNextTime", resourceCulture); }
        }

        internal static string ColAnnualBudget {
            get { return ResourceManager.GetString("ColAnnualBudget", resourceCulture); }
        }

        internal static string TitleCategoryIncome {
            get { return ResourceManager.GetString("TitleCategoryIncome", resourceCulture); }
        }

        internal static string TitleCategoryExpenses {
            get { return ResourceManager.GetString("TitleCategoryExpenses", resourceCulture); }
        }

        internal static string TitleCostCenterIncome {
            get { return ResourceManager.GetString("TitleCostCenterIncome", resourceCulture); }
        }

        internal static string TitleCostCenterExpenses {
            get { return ResourceManager.GetString("TitleCostCenterExpenses", resourceCulture); }
        }

        internal static string TitlePlannedTransaction {
            get { return ResourceManager.GetString("TitlePlannedTransaction", resourceCulture); }
        }

        internal static string ToolNew {
            get { return ResourceManager.GetString("ToolNew", resourceCulture); }
        }

        internal static string ToolEdit {
            get { return ResourceManager.GetString("ToolEdit", resourceCulture); }
        }

        internal static string ToolDelete {
            get { return ResourceManager.GetString("ToolDelete", resourceCulture); }
        }

        internal static string ToolFrom {
            get { return ResourceManager.GetString("ToolFrom", resourceCulture); }
        }

        internal static string ToolTo {
            get { return ResourceManager.GetString("ToolTo", resourceCulture); }
        }

        internal static string ToolRefresh {
            get { return ResourceManager.GetString("ToolRefresh", resourceCulture); }
        }

        internal static string ToolCreditLimits {
            get { return ResourceManager.GetString("ToolCreditLimits", resourceCulture); }
        }

        internal static string ToolPrint {
            get { return ResourceManager.GetString("ToolPrint", resourceCulture); }
        }

        internal static string PrintPrinter {
            get { return ResourceManager.GetString("PrintPrinter", resourceCulture); }
        }

        internal static string PrintPreview {
            get { return ResourceManager.GetString("PrintPreview", resourceCulture); }
        }

        internal static string PrintPdf {
            get { return ResourceManager.GetString("PrintPdf", resourceCulture); }
        }

        internal static string PrintHtml {
            get { return ResourceManager.GetString("PrintHtml", resourceCulture); }
        }

        internal static string StatusCount {
            get { return ResourceManager.GetString("StatusCount", resourceCulture); }
        }

        internal static string QuestionDeletePlanned {
            get { return ResourceManager.GetString("QuestionDeletePlanned", resourceCulture); }
        }

        internal static string LabelDescription {
            get { return ResourceManager.GetString("LabelDescription", resourceCulture); }
        }

        internal static string LabelIncome {
            get { return ResourceManager.GetString("LabelIncome", resourceCulture); }
        }

        internal static string LabelExpense {
            get { return ResourceManager.GetString("LabelExpense", resourceCulture); }
        }

        internal static string LabelFirstEvent {
            get { return ResourceManager.GetString("LabelFirstEvent", resourceCulture); }
        }

        internal static string ButtonOK {
            get { return ResourceManager.GetString("ButtonOK", resourceCulture); }
        }

        internal static string ButtonCancel {
            get { return ResourceManager.GetString("ButtonCancel", resourceCulture); }
        }

        internal static string MsgPlannedAccountMissing {
            get { return ResourceManager.GetString("MsgPlannedAccountMissing", resourceCulture); }
        }

        internal static string MsgPlannedAmountMissing {
            get { return ResourceManager.GetString("MsgPlannedAmountMissing", resourceCulture); }
        }
    }
}
