namespace ZalroRix.Shared.PayMaker32Interface
{
	/// <summary>
	/// Booking type (nTyp) of a booking the WinFibu kernel has read back: WinFibuData uses
	/// 0 payment, 1 incoming invoice and 4 outgoing invoice for new bookings.
	/// </summary>
	public enum WinFibuMWStTyp
	{
		Booked = 2
	}

	/// <summary>
	/// Date the WinFibu kernel proposes as booking date (CCWF_GetDefaultDateMWSt), in the values
	/// of the setting "IxsaTro/WinFibuBuchungsdatum" (0 valuta date, 1 due date).
	/// </summary>
	public enum WinFibuDefaultBookingDate
	{
		ValutaDate = 0,
		TerminDate = 1
	}
}
