namespace FenviVex.PageModels.MortgageCalculation
{
    /// <summary>
    /// 还款计划的一行 (a mortgage schedule row), passed as List&lt;PageData&gt; to the billing details page.
    /// </summary>
    public class PageData
    {
        public int payment { get; set; }
        public int term { get; set; }
        public double instrest { get; set; }
        public int principal { get; set; }
        public double sAmount { get; set; }
        public double gAmount { get; set; }
        public string TotalPaymentGoodsNumberText { get; set; }
        public string InterestTotalNumberText { get; set; }
        public int period { get; set; }
        public double sRate { get; set; }
        public double gRate { get; set; }
        public int balPrincipal { get; set; }
    }
}
