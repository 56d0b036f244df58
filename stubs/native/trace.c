/* Stand-in for the iOS native plugins: the trace hook that the engine stand-in sets when it
   loads this library, so that native trace lines join the program's trace in order. */
#include <stdarg.h>
#include <stdio.h>
#include "standin.h"

static void (*trace_sink)(const char *);

void StandIn_SetTrace(void (*sink)(const char *))
{
	trace_sink = sink;
}

void standin_trace(const char *fmt, ...)
{
	char line[512];
	va_list args;
	va_start(args, fmt);
	vsnprintf(line, sizeof line, fmt, args);
	va_end(args);
	if (trace_sink) trace_sink(line);
	else puts(line);
}
