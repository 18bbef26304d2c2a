/*
 * Stand-in for Windows' user32.dll on other systems, built by the project into the output as
 * libuser32.dll.so, where Mono finds it for DllImport("user32.dll"). RegisterHotKey succeeds; this
 * machine has no global hot keys, so no WM_HOTKEY comes from it.
 */
int RegisterHotKey(void *hWnd, int id, unsigned int fsModifiers, unsigned int vk)
{
	return 1;
}
