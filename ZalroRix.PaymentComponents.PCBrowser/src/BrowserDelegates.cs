/*
 * Delegate signatures for browser notifications: load completed, back and forward availability,
 * the URL navigated to, and progress as a current and a total count.
 */
namespace ZalroRix.PaymentComponents.PCBrowser
{
    public delegate void BrowserCompleted();

    public delegate void BrowserEnableBack(bool bEnable);

    public delegate void BrowserEnableForward(bool bEnable);

    public delegate void BrowserNavigated(string strURL);

    public delegate void BrowserProgressChanged(long lProgress, long lTotal);
}
