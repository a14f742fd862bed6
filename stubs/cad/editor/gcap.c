/* Stand-in for the CAD core's gcap.dll export gcedCmd: hands the result buffer to the command stack of the stand-in. */
typedef int (*cmd_callback)(void *resbuf);

static cmd_callback callback;

void gcapSetCmdCallback(cmd_callback cb)
{
    callback = cb;
}

int gcedCmd(void *resbuf)
{
    return callback ? callback(resbuf) : -5001;
}
