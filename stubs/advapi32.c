/* Stand-in for Windows' advapi32.dll on this machine: RegFlushKey. Mono keeps its registry in files
   that it writes itself, so there is nothing to flush; it answers ERROR_SUCCESS. */
int RegFlushKey(unsigned long key)
{
    (void)key;
    return 0;
}
