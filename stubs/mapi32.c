/* Stands in for the mail client's MAPI32.DLL: MAPISendMail appends each message to an outbox file. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

typedef struct {
    uint32_t reserved, recipClass;
    char *name, *address;
    uint32_t eIDSize;
    void *entryID;
} MapiRecipDesc;

typedef struct {
    uint32_t reserved, flags, position;
    char *path, *name;
    void *type;
} MapiFileDesc;

typedef struct {
    uint32_t reserved;
    char *subject, *noteText, *messageType, *dateReceived, *conversationID;
    uint32_t flags;
    MapiRecipDesc *originator;
    uint32_t recipCount;
    MapiRecipDesc *recips;
    uint32_t fileCount;
    MapiFileDesc *files;
} MapiMessage;

#define MAPI_DIALOG 8
#define MAPI_E_FAILURE 2
#define MAPI_E_ATTACHMENT_OPEN_FAILURE 12
#define MAPI_E_INVALID_RECIPS 25

static const char *text(const char *s) { return s ? s : ""; }

uint32_t MAPISendMail(uintptr_t session, uintptr_t uiParam, MapiMessage *message, uint32_t flags, uint32_t reserved)
{
    const char *path = getenv("MAPI_OUTBOX");
    FILE *outbox, *attachment;
    uint32_t i;

    if (message->recipCount == 0 && !(flags & MAPI_DIALOG))
        return MAPI_E_INVALID_RECIPS;
    for (i = 0; i < message->fileCount; i++) {
        if (!(attachment = fopen(text(message->files[i].path), "rb")))
            return MAPI_E_ATTACHMENT_OPEN_FAILURE;
        fclose(attachment);
    }
    if (!(outbox = fopen(path ? path : "mapi-outbox.txt", "a")))
        return MAPI_E_FAILURE;
    fprintf(outbox, "flags: %u\nsubject: %s\nbody: %s\n", flags, text(message->subject), text(message->noteText));
    for (i = 0; i < message->recipCount; i++)
        fprintf(outbox, "recipient: %u %s\n", message->recips[i].recipClass, text(message->recips[i].name));
    for (i = 0; i < message->fileCount; i++)
        fprintf(outbox, "attachment: %s %s\n", text(message->files[i].name), text(message->files[i].path));
    fputs("\n", outbox);
    fclose(outbox);
    return 0;
}
