/*
 * Stand-in for Windows' account lookup (advapi32.dll's LookupAccountSid), for running the
 * program on Linux under Mono; it is not Windows' implementation. Mono loads it as
 * libadvapi32.so for the DllImport of "advapi32.dll" in Service1_Installer.cs (narrow strings).
 * It names a SID from a small table of Windows' well-known SIDs, and knows no other.
 */
#include <string.h>

struct well_known_sid
{
    unsigned long long authority;
    int sub_count;
    unsigned int subs[2];
    const char *name;
    const char *domain;
    int use;
};

/* use: SidTypeWellKnownGroup = 5, SidTypeAlias = 4 */
static const struct well_known_sid table[] =
{
    { 1, 1, { 0, 0 }, "Everyone", "", 5 },
    { 5, 1, { 18, 0 }, "SYSTEM", "NT AUTHORITY", 5 },
    { 5, 2, { 32, 544 }, "Administrators", "BUILTIN", 4 },
};

/* Copies text into a buffer of *size characters; on success *size is its length, else the size needed. */
static int copy_out(char *buffer, unsigned int *size, const char *text)
{
    unsigned int length = (unsigned int)strlen(text);
    if (buffer == NULL || *size < length + 1)
    {
        *size = length + 1;
        return 0;
    }
    memcpy(buffer, text, length + 1);
    *size = length;
    return 1;
}

int LookupAccountSid(const char *system_name, const unsigned char *sid, char *name, unsigned int *name_size,
                     char *domain, unsigned int *domain_size, int *use)
{
    unsigned long long authority = 0;
    int sub_count, i, k;
    (void)system_name;

    sub_count = sid[1];
    for (i = 2; i < 8; i++)
    {
        authority = (authority << 8) | sid[i];
    }

    for (k = 0; k < (int)(sizeof(table) / sizeof(table[0])); k++)
    {
        if (table[k].authority != authority || table[k].sub_count != sub_count)
        {
            continue;
        }
        for (i = 0; i < sub_count; i++)
        {
            const unsigned char *p = sid + 8 + 4 * i;
            unsigned int sub = p[0] | (p[1] << 8) | (p[2] << 16) | ((unsigned int)p[3] << 24);
            if (sub != table[k].subs[i])
            {
                break;
            }
        }
        if (i < sub_count)
        {
            continue;
        }
        /* Both lengths are reported, as Windows does, even when one buffer is too small. */
        i = copy_out(name, name_size, table[k].name);
        i = copy_out(domain, domain_size, table[k].domain) && i;
        if (i)
        {
            *use = table[k].use;
        }
        return i;
    }

    /* A SID that maps to no account fails and leaves both lengths as they were. */
    return 0;
}
