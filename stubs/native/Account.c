/* Stand-in for the iOS social-account plugin (UICommuLayout.cs): the player is not signed in.
   An authorisation request is refused and reported as a failure (_isFailed) until the game clears
   it (_resumeFailed); the silent retry is refused without a report. There is no account and no
   profile to fetch. */
#include <stdlib.h>
#include <string.h>
#include "standin.h"

static int failed;

int _requestAuth(void)
{
	failed = 1;
	standin_trace("account: not signed in");
	return 0;
}

int _retryRequest(void)
{
	return 0;
}

char *_getAccount(void)
{
	return strdup("");
}

/* The profile fetch: -1, failed (there is no account). */
int _isComment(void)
{
	return -1;
}

char *_getComment(void)
{
	return strdup("");
}

int _isFailed(void)
{
	return failed;
}

void _resumeFailed(void)
{
	failed = 0;
}
