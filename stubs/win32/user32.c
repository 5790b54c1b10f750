/* Stand-in for Windows' user32 MessageBeep, so the driver runs under Mono on Linux.
   There is no sound device: it does nothing and reports success. */

int MessageBeep(unsigned int type)
{
    (void)type;
    return 1;
}
