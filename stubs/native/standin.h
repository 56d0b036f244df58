/* Stand-in for the iOS native plugins: shared declarations. */
#ifndef STANDIN_H
#define STANDIN_H

/* One trace line through the engine stand-in's trace. */
void standin_trace(const char *fmt, ...);

#endif
