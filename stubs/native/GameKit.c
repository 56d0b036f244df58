/* Stand-in for the iOS GameKit peer-to-peer plugin (CommRaw/GameKitControl.cs): two hosts on this
   machine pair through a local channel, a folder that the host's --link option or the GAME_LINK
   environment variable names (StandIn_SetLinkChannel). A host that searches (_searchPeer) or opens
   the picker (_openPicker) binds a datagram socket in that folder and greets the other sockets
   there; it pairs with the first that answers, or with the first that greets it. The link then
   carries the game's packets both ways, one receive buffer at a time, until either side closes it.
   Only two hosts share a channel, so every player index names the one peer. While nothing has
   arrived, a poll of the buffer waits up to 1 ms, as the radio takes time to answer: the two hosts'
   frames keep in step closely enough for the game's timeouts. The peer's close is seen from the
   next frame (StandIn_LinkFrame), as a device's session reports it between frames. */
#include <dirent.h>
#include <errno.h>
#include <poll.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/un.h>
#include <unistd.h>
#include "standin.h"

#define COMM_DISCONNECTED 0
#define COMM_NOT_USED 1
#define COMM_BUFFER_NULL 2
#define COMM_BUFFER_READY 3

#define PICKER_OPERATE 0
#define PICKER_CONNECTED 1

#define MAX_PACKET 4096
#define WAIT_MS 1

/* The first byte of each datagram. */
#define MSG_HELLO 'H'
#define MSG_DATA 'D'
#define MSG_BYE 'B'

static char channel[sizeof(((struct sockaddr_un *)0)->sun_path) - 32];
static int sock = -1;
static struct sockaddr_un self, peer;
static int paired, peer_closed, peer_closing;
static char my_name[128], peer_name[128];
static unsigned char buffer[MAX_PACKET];
static int buffer_length, buffer_ready;
static unsigned char last_sent[MAX_PACKET];
static int last_sent_length;

void StandIn_SetLinkChannel(const char *dir)
{
	snprintf(channel, sizeof channel, "%s", dir ? dir : "");
}

static void send_to(const struct sockaddr_un *to, char kind, const unsigned char *data, int length, const char *text)
{
	unsigned char packet[MAX_PACKET + 1];
	if (text) length = (int)strlen(text), data = (const unsigned char *)text;
	if (length > MAX_PACKET) length = MAX_PACKET;
	packet[0] = (unsigned char)kind;
	if (length > 0) memcpy(packet + 1, data, (size_t)length);
	/* A full receiver drops the packet, as the radio would, rather than wait. */
	if (sendto(sock, packet, (size_t)length + 1, MSG_DONTWAIT, (const struct sockaddr *)to, sizeof *to) < 0
		&& (errno == ECONNREFUSED || errno == ENOENT) && to != &peer) {
		/* A socket left by a host that has gone. */
		unlink(to->sun_path);
	}
}

static void pair_with(const struct sockaddr_un *from, const char *name)
{
	peer = *from;
	paired = 1;
	snprintf(peer_name, sizeof peer_name, "%.127s", name);
	standin_trace("link: paired with %s", peer_name);
}

/* Greets every other socket of the channel. */
static void greet(void)
{
	DIR *dir = opendir(channel);
	struct dirent *e;
	if (!dir) return;
	while ((e = readdir(dir)) != NULL) {
		struct sockaddr_un to;
		if (strncmp(e->d_name, "peer-", 5) != 0) continue;
		memset(&to, 0, sizeof to);
		to.sun_family = AF_UNIX;
		snprintf(to.sun_path, sizeof to.sun_path, "%s/%.24s", channel, e->d_name);
		if (strcmp(to.sun_path, self.sun_path) == 0) continue;
		send_to(&to, MSG_HELLO, NULL, 0, my_name);
	}
	closedir(dir);
}

/* Takes one datagram, if any, waiting up to WAIT_MS when the receive buffer is empty. */
static void pump(void)
{
	unsigned char packet[MAX_PACKET + 1];
	struct sockaddr_un from;
	socklen_t from_length = sizeof from;
	struct pollfd p = { sock, POLLIN, 0 };
	ssize_t n;
	if (sock < 0 || buffer_ready) return;
	if (!paired) greet();
	if (poll(&p, 1, WAIT_MS) <= 0) return;
	memset(&from, 0, sizeof from);
	n = recvfrom(sock, packet, sizeof packet, 0, (struct sockaddr *)&from, &from_length);
	if (n < 1) return;
	if (!paired) {
		if (packet[0] != MSG_HELLO) return;
		packet[n < (ssize_t)sizeof packet ? n : n - 1] = '\0';
		pair_with(&from, (const char *)packet + 1);
		send_to(&peer, MSG_HELLO, NULL, 0, my_name);
		return;
	}
	if (strcmp(from.sun_path, peer.sun_path) != 0) return;
	if (packet[0] == MSG_DATA) {
		buffer_length = (int)n - 1;
		memcpy(buffer, packet + 1, (size_t)buffer_length);
		buffer_ready = 1;
	} else if (packet[0] == MSG_BYE) {
		peer_closing = 1;
	}
}

/* Called by the engine stand-in at the start of each frame. */
void StandIn_LinkFrame(void)
{
	if (!peer_closing) return;
	peer_closing = 0;
	peer_closed = 1;
	standin_trace("link: %s closed the link", peer_name);
}

void _finalizeComm(void)
{
	if (sock < 0) return;
	if (paired && !peer_closed) send_to(&peer, MSG_BYE, NULL, 0, NULL);
	close(sock);
	unlink(self.sun_path);
	sock = -1;
	paired = peer_closed = peer_closing = buffer_ready = buffer_length = last_sent_length = 0;
	standin_trace("link: closed");
}

static void open_link(const char *name)
{
	_finalizeComm();
	snprintf(my_name, sizeof my_name, "%s", name ? name : "");
	if (my_name[0] == '\0') snprintf(my_name, sizeof my_name, "peer-%d", (int)getpid());
	if (channel[0] == '\0') {
		standin_trace("link: no channel set (--link or GAME_LINK): nobody to find");
		return;
	}
	mkdir(channel, 0700);
	sock = socket(AF_UNIX, SOCK_DGRAM, 0);
	memset(&self, 0, sizeof self);
	self.sun_family = AF_UNIX;
	snprintf(self.sun_path, sizeof self.sun_path, "%s/peer-%d", channel, (int)getpid());
	unlink(self.sun_path);
	if (sock < 0 || bind(sock, (struct sockaddr *)&self, sizeof self) < 0) {
		standin_trace("link: cannot open %s", self.sun_path);
		if (sock >= 0) close(sock);
		sock = -1;
		return;
	}
	standin_trace("link: searching on %s", channel);
}

void _searchPeer(int mode, const char *name)
{
	open_link(name);
}

void _openPicker(int mode, const char *name)
{
	open_link(name);
}

int _getPickerStatus(void)
{
	pump();
	return paired ? PICKER_CONNECTED : PICKER_OPERATE;
}

void _requestConnect(int player)
{
	pump();
}

void _roomClose(void)
{
	_finalizeComm();
}

int _getBufferStatus(int player)
{
	if (sock < 0) return COMM_DISCONNECTED;
	pump();
	if (!paired) return COMM_NOT_USED;
	if (buffer_ready) return COMM_BUFFER_READY;
	return peer_closed ? COMM_DISCONNECTED : COMM_BUFFER_NULL;
}

void _bufferReaded(int player)
{
	buffer_ready = 0;
	buffer_length = 0;
}

int _getReceiveLength(int player)
{
	return buffer_ready ? buffer_length : 0;
}

/* Fills the game's array, sized by _getReceiveLength. */
int _getReceiveBuffer(int player, unsigned char *data)
{
	if (!buffer_ready || !data) return 0;
	memcpy(data, buffer, (size_t)buffer_length);
	return buffer_length;
}

char *_getPlayerName(int player)
{
	return paired ? strdup(peer_name) : NULL;
}

static void send_data(const unsigned char *data, int length)
{
	if (sock < 0 || !paired || peer_closed || !data) return;
	if (length > MAX_PACKET) length = MAX_PACKET;
	memmove(last_sent, data, (size_t)length);
	last_sent_length = length;
	send_to(&peer, MSG_DATA, data, length, NULL);
}

void _sendDataParent(const unsigned char *data, int length)
{
	send_data(data, length);
}

void _sendDataChild(const unsigned char *data, int length)
{
	send_data(data, length);
}

void _sendDataToOnlyChild(const unsigned char *data, int length, int player)
{
	send_data(data, length);
}

void _sendDataKey(const unsigned char *data, int length)
{
	send_data(data, length);
}

void _sendDataRetry(int player)
{
	if (last_sent_length > 0) send_data(last_sent, last_sent_length);
}
