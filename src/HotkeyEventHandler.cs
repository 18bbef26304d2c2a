/*
 * Declares the callback signature that receives the identifier of a pressed hotkey.
 */
namespace ProcessGuardAngel
{
	public delegate void HotkeyEventHandler(int HotKeyID);
}
