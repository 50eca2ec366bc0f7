/*
 * The command-line rule of the device's C runtime, shared by the stand-ins: arguments are
 * separated by blanks, and double quotes group and are removed.
 */
#ifndef STUBS_CMDLINE_H
#define STUBS_CMDLINE_H

/* Copies the next argument of p into out (room for strlen(p) + 1) and returns where it ended. */
static const char *next_arg(const char *p, char *out)
{
	int quoted = 0;
	while (*p == ' ' || *p == '\t')
		p++;
	while (*p && (quoted || (*p != ' ' && *p != '\t'))) {
		if (*p == '"')
			quoted = !quoted;
		else
			*out++ = *p;
		p++;
	}
	*out = '\0';
	return p;
}

#endif
