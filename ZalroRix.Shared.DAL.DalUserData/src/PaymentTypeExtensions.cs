/*
 * Maps each PaymentType value to a display string from the shared Strings constants through an
 * extension method, so callers can write paymentType.GetTypeText() instead of switching on the
 * enum themselves.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
  using static ZalroRix.Shared.Core.Constants;

  public static class PaymentTypeExtensions
  {
    public static string GetTypeText( this PaymentType paymentType )
    {
      switch ( paymentType )
      {
        case PaymentType.Direct:
        {
          return Strings.String5;
        }

        case PaymentType.Qr:
        {
          return Strings.String6;
        }

        case PaymentType.Post:
        {
          return Strings.String7;
        }

        case PaymentType.Dta:
        {
          return Strings.String8;
        }

        case PaymentType.Iso:
        // Iso and Bvr share one text, as do _7 and _8 below and the three SwissQR variants, so
        // those values cannot be told apart by this output.
        case PaymentType.Bvr:
        {
          return Strings.String10;
        }

        case PaymentType.Sic:
        {
          return Strings.String14;
        }

        case PaymentType.Level:
        {
          return Strings.String15;
        }

        case PaymentType.My_PostCard:
        {
          return Strings.String16;
        }

        case PaymentType.My_PostBook:
        {
          return Strings.String17;
        }

        case PaymentType.My_Elegos:
        {
          return Strings.String18;
        }

        case PaymentType._7:
        case PaymentType._8:
        {
          return Strings.String33;
        }

        case PaymentType.SwissQR_Iso:
        case PaymentType.SwissQR_Postcard:
        case PaymentType.SwissQR_PostBook: 
        {
          return Strings.PaymentType_SwissQR;
        }

        case PaymentType.Unknown:
        case PaymentType.None:
        // Unknown, None and any value without a case here, such as an integer cast to PaymentType,
        // all return the same text, so the method never throws.
        default:
        {
          return Strings.String9;
        }
      }
    }
  }
}
