/* Stand-in for the user32.dll entry point GetScrollInfo, which Mono lacks. It answers as a failed call
   does: it returns FALSE and leaves the SCROLLINFO as it was passed. */
int GetScrollInfo(void *hwnd, int bar, void *scrollInfo)
{
    (void)hwnd; (void)bar; (void)scrollInfo;
    return 0;
}
