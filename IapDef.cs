/// <summary>
/// Holds IAP_PVP, whose members KR_PRICE and PRODUCT_ID have explicit values 1 and 4.
/// </summary>
public class IapDef
{
	public enum IAP_PVP
	{
		KR_PRICE = 1,
		PRODUCT_ID = 4
	}
}
