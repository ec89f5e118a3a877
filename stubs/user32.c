/*
 * Stand-in for the two user32.dll calls that Form_Bootloader makes, built as libuser32.so next to
 * PMflash.exe so that its Load runs under Mono on Linux, where there is no user32.dll. There is
 * no system menu to extend here, so both calls report that nothing was done.
 */
int GetSystemMenu(int hWnd, int bRevert)
{
	return 0;
}

int AppendMenu(int hMenu, int flags, int id, const char *item)
{
	return 0;
}
