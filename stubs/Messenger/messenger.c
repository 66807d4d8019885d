/*
 * Stand-in for Messenger_DLL.dll, the native per-user pipe messaging that Rentevia-CLI.exe and
 * Rentevia.exe talk through (called by Rentevia.UI.WPF.Messaging.MessengerDll, Cdecl).
 *
 * A base name names one pipe of the current user: here a Unix domain socket in a directory that
 * only this user can enter ($XDG_RUNTIME_DIR, else /tmp/messenger-<uid>, made with mode 0700).
 * One send is one connection carrying one request and one reply, each framed as a 32-bit byte
 * length and UTF-16LE text. A server serves up to `instances` connections at once and answers a request with what its callback returns (a string from pipe_allocCopy,
 * freed here once sent). Strings come in as Mono marshals CharSet.Auto here (UTF-8); strings
 * handed out (replies, requests given to the callback) are NUL-terminated UTF-16, as the callers
 * read them with Marshal.PtrToStringUni. Failures return the Windows error codes a named pipe
 * gives for the same case. fallbackToUnsafePipe is accepted and unused: the per-user directory
 * is the pipe's security.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/un.h>
#include <unistd.h>

#define PIPE_ERROR_SUCCESS 0
#define ERROR_FILE_NOT_FOUND 2       /* no server listens under this name */
#define ERROR_ACCESS_DENIED 5        /* another live server owns the name */
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_INVALID_PARAMETER 87
#define ERROR_BROKEN_PIPE 109        /* the server closed before it answered */
#define ERROR_NO_DATA 232            /* the pipe is being closed */

typedef uint16_t char16;
typedef char16 *(*answer_callback)(const char16 *request);

typedef struct
{
    struct sockaddr_un address;
} pipe_client;

typedef struct
{
    struct sockaddr_un address;
    int instances;
    answer_callback callback;
    int listen_fd;
    int stopping;
    int active;
    pthread_t listener;
    pthread_mutex_t lock;
    pthread_cond_t changed;
} pipe_server;

typedef struct
{
    pipe_server *server;
    int fd;
} pipe_connection;

/* ---------- strings ---------- */

static size_t length16(const char16 *text)
{
    size_t length = 0;
    while (text[length] != 0)
        length++;
    return length;
}

/* UTF-8 to NUL-terminated UTF-16; *units gets the length without the NUL. */
static char16 *utf8_to_utf16(const char *text, size_t *units)
{
    size_t length = strlen(text), count = 0, i = 0;
    char16 *result = malloc((length + 1) * sizeof(char16));
    if (result == NULL)
        return NULL;
    while (i < length)
    {
        unsigned char c = (unsigned char)text[i];
        uint32_t code;
        int extra;
        if (c < 0x80) { code = c; extra = 0; }
        else if ((c & 0xE0) == 0xC0) { code = c & 0x1F; extra = 1; }
        else if ((c & 0xF0) == 0xE0) { code = c & 0x0F; extra = 2; }
        else if ((c & 0xF8) == 0xF0) { code = c & 0x07; extra = 3; }
        else { code = 0xFFFD; extra = 0; }
        i++;
        for (; extra > 0 && i < length && ((unsigned char)text[i] & 0xC0) == 0x80; extra--, i++)
            code = (code << 6) | ((unsigned char)text[i] & 0x3F);
        if (extra > 0)
            code = 0xFFFD;
        if (code >= 0x10000)
        {
            code -= 0x10000;
            result[count++] = (char16)(0xD800 | (code >> 10));
            result[count++] = (char16)(0xDC00 | (code & 0x3FF));
        }
        else
            result[count++] = (char16)code;
    }
    result[count] = 0;
    if (units != NULL)
        *units = count;
    return result;
}

/* ---------- naming ---------- */

static int make_address(const char *base_name, struct sockaddr_un *address)
{
    char directory[sizeof(address->sun_path)];
    const char *runtime = getenv("XDG_RUNTIME_DIR");
    struct stat info;
    int written;

    if (base_name == NULL || *base_name == 0)
        return 0;
    if (runtime != NULL && *runtime != 0)
        snprintf(directory, sizeof(directory), "%s", runtime);
    else
    {
        snprintf(directory, sizeof(directory), "/tmp/messenger-%u", (unsigned)getuid());
        mkdir(directory, 0700);
    }
    /* The directory keeps other users away from the pipe, so it must be this user's own. */
    if (stat(directory, &info) != 0 || !S_ISDIR(info.st_mode) || info.st_uid != getuid()
        || (info.st_mode & 0077) != 0)
        return 0;

    memset(address, 0, sizeof(*address));
    address->sun_family = AF_UNIX;
    written = snprintf(address->sun_path, sizeof(address->sun_path), "%s/%s.pipe", directory, base_name);
    if (written < 0 || (size_t)written >= sizeof(address->sun_path))
        return 0;
    for (char *c = address->sun_path + strlen(directory) + 1; *c != 0; c++)
        if (*c == '/')
            *c = '_';
    return 1;
}

/* ---------- framing ---------- */

static int write_all(int fd, const void *data, size_t size)
{
    const char *bytes = data;
    while (size > 0)
    {
        ssize_t sent = send(fd, bytes, size, MSG_NOSIGNAL);
        if (sent < 0 && errno == EINTR)
            continue;
        if (sent <= 0)
            return 0;
        bytes += sent;
        size -= (size_t)sent;
    }
    return 1;
}

/* 1: read all; 0: the peer closed before the first byte; -1: error or cut short. */
static int read_all(int fd, void *data, size_t size)
{
    char *bytes = data;
    size_t done = 0;
    while (done < size)
    {
        ssize_t got = recv(fd, bytes + done, size - done, 0);
        if (got < 0 && errno == EINTR)
            continue;
        if (got <= 0)
            return done == 0 && got == 0 ? 0 : -1;
        done += (size_t)got;
    }
    return 1;
}

static int write_message(int fd, const char16 *text, size_t units)
{
    uint32_t size = (uint32_t)(units * sizeof(char16));
    return write_all(fd, &size, sizeof(size)) && write_all(fd, text, size);
}

/* Returns a NUL-terminated message, or NULL; *status tells why (see read_all). */
static char16 *read_message(int fd, int *status)
{
    uint32_t size;
    char16 *text;

    *status = read_all(fd, &size, sizeof(size));
    if (*status != 1 || size % sizeof(char16) != 0)
    {
        if (*status == 1)
            *status = -1;
        return NULL;
    }
    text = malloc(size + sizeof(char16));
    if (text == NULL || (size > 0 && read_all(fd, text, size) != 1))
    {
        free(text);
        *status = -1;
        return NULL;
    }
    text[size / sizeof(char16)] = 0;
    return text;
}

static int connect_to(const struct sockaddr_un *address)
{
    int fd = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0);
    if (fd < 0)
        return -1;
    while (connect(fd, (const struct sockaddr *)address, sizeof(*address)) != 0)
    {
        if (errno == EINTR)
            continue;
        close(fd);
        return -1;
    }
    return fd;
}

/* ---------- memory ---------- */

char16 *pipe_allocCopy(const char *string_to_copy)
{
    return utf8_to_utf16(string_to_copy != NULL ? string_to_copy : "", NULL);
}

void pipe_delete(char16 **memory)
{
    if (memory == NULL)
        return;
    free(*memory);
    *memory = NULL;
}

/* ---------- client ---------- */

pipe_client *pipe_createClientForCurrentUser(const char *base_name)
{
    pipe_client *client = calloc(1, sizeof(pipe_client));
    if (client != NULL && !make_address(base_name, &client->address))
    {
        free(client);
        client = NULL;
    }
    return client;
}

uint32_t pipe_send(pipe_client *client, const char *message, char16 **output_buffer)
{
    size_t units;
    char16 *request;
    int fd, status;

    if (output_buffer == NULL)
        return ERROR_INVALID_PARAMETER;
    *output_buffer = NULL;
    if (client == NULL)
        return ERROR_INVALID_PARAMETER;

    fd = connect_to(&client->address);
    if (fd < 0)
        return ERROR_FILE_NOT_FOUND;

    request = utf8_to_utf16(message != NULL ? message : "", &units);
    if (request == NULL)
    {
        close(fd);
        return ERROR_NOT_ENOUGH_MEMORY;
    }
    status = write_message(fd, request, units);
    free(request);
    if (!status)
    {
        close(fd);
        return ERROR_NO_DATA;
    }

    *output_buffer = read_message(fd, &status);
    close(fd);
    return *output_buffer != NULL ? PIPE_ERROR_SUCCESS : ERROR_BROKEN_PIPE;
}

int pipe_serverAvailable(pipe_client *client)
{
    int fd;
    if (client == NULL)
        return 0;
    fd = connect_to(&client->address);
    if (fd < 0)
        return 0;
    close(fd);
    return 1;
}

void pipe_deleteClient(pipe_client **client)
{
    if (client == NULL)
        return;
    free(*client);
    *client = NULL;
}

/* ---------- server ---------- */

static void serve_connection(pipe_server *server, int fd)
{
    static const char16 empty[1] = { 0 };
    int status;
    char16 *request = read_message(fd, &status);
    char16 *answer;

    /* A connection closed without a request is an availability check. */
    if (request == NULL)
        return;
    answer = server->callback(request);
    free(request);
    write_message(fd, answer != NULL ? answer : empty, answer != NULL ? length16(answer) : 0);
    free(answer);
}

/* Each request is served on a thread of its own that ends with it: a thread that has called
   into the runtime keeps a Mono process from exiting while it lives. */
static void *serve_thread(void *argument)
{
    pipe_connection *connection = argument;
    pipe_server *server = connection->server;

    serve_connection(server, connection->fd);
    close(connection->fd);
    free(connection);

    pthread_mutex_lock(&server->lock);
    server->active--;
    pthread_cond_broadcast(&server->changed);
    pthread_mutex_unlock(&server->lock);
    return NULL;
}

/* Accepts a connection whenever fewer than `instances` are being served. */
static void *listen_loop(void *argument)
{
    pipe_server *server = argument;
    pthread_attr_t detached;

    pthread_attr_init(&detached);
    pthread_attr_setdetachstate(&detached, PTHREAD_CREATE_DETACHED);
    for (;;)
    {
        pipe_connection *connection;
        pthread_t thread;
        int fd, stopping;

        pthread_mutex_lock(&server->lock);
        while (server->active >= server->instances && !server->stopping)
            pthread_cond_wait(&server->changed, &server->lock);
        stopping = server->stopping;
        pthread_mutex_unlock(&server->lock);
        if (stopping)
            break;

        fd = accept4(server->listen_fd, NULL, NULL, SOCK_CLOEXEC);
        if (fd < 0)
        {
            if (errno == EINTR || errno == ECONNABORTED)
                continue;
            break;
        }
        connection = malloc(sizeof(pipe_connection));
        if (connection == NULL)
        {
            close(fd);
            continue;
        }
        connection->server = server;
        connection->fd = fd;

        pthread_mutex_lock(&server->lock);
        server->active++;
        pthread_mutex_unlock(&server->lock);
        if (pthread_create(&thread, &detached, serve_thread, connection) != 0)
        {
            close(fd);
            free(connection);
            pthread_mutex_lock(&server->lock);
            server->active--;
            pthread_mutex_unlock(&server->lock);
        }
    }
    pthread_attr_destroy(&detached);
    return NULL;
}

pipe_server *pipe_createServerForCurrentUser(const char *base_name, int instances,
    answer_callback get_answer_to_request, int fallback_to_unsafe_pipe)
{
    pipe_server *server;
    (void)fallback_to_unsafe_pipe;

    if (get_answer_to_request == NULL)
        return NULL;
    server = calloc(1, sizeof(pipe_server));
    if (server == NULL)
        return NULL;
    if (!make_address(base_name, &server->address))
    {
        free(server);
        return NULL;
    }
    server->instances = instances > 0 ? instances : 1;
    server->callback = get_answer_to_request;
    server->listen_fd = -1;
    pthread_mutex_init(&server->lock, NULL);
    pthread_cond_init(&server->changed, NULL);
    return server;
}

uint32_t pipe_startListening(pipe_server *server)
{
    int fd;

    if (server == NULL || server->listen_fd >= 0)
        return ERROR_INVALID_PARAMETER;

    fd = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0);
    if (fd < 0)
        return ERROR_NOT_ENOUGH_MEMORY;
    while (bind(fd, (struct sockaddr *)&server->address, sizeof(server->address)) != 0)
    {
        int live;
        if (errno != EADDRINUSE)
        {
            close(fd);
            return ERROR_ACCESS_DENIED;
        }
        /* The name is taken: by a live server, or left behind by a process that ended. */
        live = connect_to(&server->address);
        if (live >= 0)
            close(live);
        if (live >= 0 || unlink(server->address.sun_path) != 0)
        {
            close(fd);
            return ERROR_ACCESS_DENIED;
        }
    }
    chmod(server->address.sun_path, 0600);
    if (listen(fd, 64) != 0)
    {
        close(fd);
        unlink(server->address.sun_path);
        return ERROR_ACCESS_DENIED;
    }
    server->listen_fd = fd;
    if (pthread_create(&server->listener, NULL, listen_loop, server) != 0)
    {
        server->listen_fd = -1;
        close(fd);
        unlink(server->address.sun_path);
        return ERROR_NOT_ENOUGH_MEMORY;
    }
    return PIPE_ERROR_SUCCESS;
}

void pipe_deleteServer(pipe_server **server_pointer)
{
    pipe_server *server;
    if (server_pointer == NULL || *server_pointer == NULL)
        return;
    server = *server_pointer;
    if (server->listen_fd >= 0)
    {
        unlink(server->address.sun_path);
        pthread_mutex_lock(&server->lock);
        server->stopping = 1;
        pthread_cond_broadcast(&server->changed);
        pthread_mutex_unlock(&server->lock);
        /* Wakes the listener blocked in accept, then lets the requests being served finish. */
        shutdown(server->listen_fd, SHUT_RDWR);
        pthread_join(server->listener, NULL);
        pthread_mutex_lock(&server->lock);
        while (server->active > 0)
            pthread_cond_wait(&server->changed, &server->lock);
        pthread_mutex_unlock(&server->lock);
        close(server->listen_fd);
    }
    pthread_mutex_destroy(&server->lock);
    pthread_cond_destroy(&server->changed);
    free(server);
    *server_pointer = NULL;
}
