/*
 * Stands in for TMGIOLUSBIF20_9.DLL, the driver of the TMG USB IO-Link master (a device), with the
 * functions that JALVARIO.clsTMGIOLUSBIF20 calls. It keeps masters, ports, device parameters,
 * process data and events in memory and answers from what it was sent:
 * - the masters it lists are the COM ports named, comma-separated, in the environment variable
 *   TMGIOLUSBIF20_STUB_PORTS (default "COM3"); each has two ports with one IO-Link device each;
 *   the list gives their names only;
 * - a port in any mode but deactivated (0) runs its device in operate (state 1);
 * - the device's process data inputs echo its outputs (PD_LENGTH bytes each way);
 * - ISDU writes are kept per index and subindex and read back; an index never written answers
 *   with the IO-Link error 0x80/0x11 (index not available);
 * - the events the devices send are given, comma-separated, in TMGIOLUSBIF20_STUB_EVENTS as
 *   MASTER:PORT:QUALIFIER:CODE in hex, the qualifier holding the mode (bits 6-7), the type (bits
 *   4-5) and the instance (bits 0-2) as IOL_ReadEvent reports them; a device sends its events
 *   when its port leaves deactivated;
 * - the masters' firmware and stack versions are given in TMGIOLUSBIF20_STUB_VERSION as
 *   "MAJOR.MINOR.BUILD/MAJOR.MINOR.BUILD"; without it IOL_GetMasterInfo fails.
 * The status word of the read calls holds the device state in bits 0-7, "process data valid" in
 * bit 8 and "event available" in bit 9.
 * Built by ../../013_RalrarexPluginIoLinkMastersTmgSe's project with `cc -shared -fPIC`.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <pthread.h>

#define MAX_MASTERS 16
#define PORTS 2
#define PD_LENGTH 4
#define MAX_PARAMS 256
#define MAX_EVENTS 64
#define ENTRY_SIZE 124 /* Name[8], ProductCode[16], ViewName[100] */
#define E_NONE 0
#define E_GENERIC -1
#define E_UNKNOWN_HANDLE -7
#define E_NO_EVT -8
#define E_WRONG_PARAMETER -10
#define E_ISDU_ERROR 4

#pragma pack(push, 1)
typedef struct { uint8_t PortModeDetails, TargetMode, CRID, DSConfigure, Synchronisation, FunctionID[2],
    InspectionLevel, VendorID[2], DeviceID[3], SerialNumber[16], InputLength, OutputLength; } TPortConfiguration;
typedef struct { uint8_t COM[10], DirectParameterPage[16], ActualMode, DeviceStatus, CurrentBaudrate; } TInfoEx;
typedef struct { char Version[13]; uint8_t Major, Minor, Build, MajorStack, MinorStack, BuildStack; } TMasterInfo;
#pragma pack(pop)
typedef struct { uint8_t Result[256]; uint16_t Index; uint8_t SubIndex, Length, ErrorCode, AdditionalCode; } TParameter;
typedef struct { uint16_t Number, Port, EventCode; uint8_t Instance, Mode, Type, PDValid, LocalGenerated; } TEvent;

typedef struct { uint16_t index; uint8_t subIndex, length, data[256]; } Param;
typedef struct { uint8_t mode, outputs[PD_LENGTH]; int paramCount; Param params[MAX_PARAMS]; } Port;
typedef struct { char name[8]; int open, eventCount; uint16_t eventNumber; Port ports[PORTS]; TEvent events[MAX_EVENTS]; } Master;
typedef struct { char master[8]; unsigned port, qualifier, code; } DeviceEvent;

static Master masters[MAX_MASTERS];
static int masterCount = -1;
static DeviceEvent deviceEvents[MAX_EVENTS];
static int deviceEventCount;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* Fills the master table and the devices' events once from TMGIOLUSBIF20_STUB_PORTS and _EVENTS. */
static void LoadMasters(void)
{
    if (masterCount >= 0) return;
    const char *setting = getenv("TMGIOLUSBIF20_STUB_PORTS");
    char names[256];
    strncpy(names, setting && *setting ? setting : "COM3", sizeof names - 1);
    names[sizeof names - 1] = 0;
    masterCount = 0;
    for (char *name = strtok(names, ", "); name && masterCount < MAX_MASTERS; name = strtok(NULL, ", "))
        strncpy(masters[masterCount++].name, name, sizeof masters[0].name - 1);
    const char *events = getenv("TMGIOLUSBIF20_STUB_EVENTS");
    strncpy(names, events ? events : "", sizeof names - 1);
    for (char *entry = strtok(names, ", "); entry && deviceEventCount < MAX_EVENTS; entry = strtok(NULL, ", "))
    {
        DeviceEvent *e = &deviceEvents[deviceEventCount];
        if (sscanf(entry, "%7[^:]:%u:%x:%x", e->master, &e->port, &e->qualifier, &e->code) == 4) deviceEventCount++;
    }
}

/* The device on the port comes up and sends the events it was given. */
static void StartDevice(Master *master, uint32_t port)
{
    for (int i = 0; i < deviceEventCount && master->eventCount < MAX_EVENTS; i++)
    {
        DeviceEvent *e = &deviceEvents[i];
        if (strcmp(e->master, master->name) == 0 && e->port == port)
            master->events[master->eventCount++] = (TEvent){ ++master->eventNumber, (uint16_t)port, (uint16_t)e->code,
                (uint8_t)(e->qualifier & 0x07), (uint8_t)(e->qualifier & 0xC0), (uint8_t)(e->qualifier & 0x30), 1, 0 };
    }
}

static Master *MasterOf(int handle)
{
    return handle >= 1 && handle <= masterCount && masters[handle - 1].open ? &masters[handle - 1] : NULL;
}

static uint32_t StatusOf(Master *master, uint32_t port)
{
    uint32_t state = master->ports[port].mode != 0 ? 1 : 0, status = state | (state == 1 ? 0x100 : 0);
    for (int i = 0; i < master->eventCount; i++)
        if (master->events[i].Port == port) status |= 0x200;
    return status;
}

static Param *FindParam(Port *port, uint16_t index, uint8_t subIndex)
{
    for (int i = 0; i < port->paramCount; i++)
        if (port->params[i].index == index && port->params[i].subIndex == subIndex) return &port->params[i];
    return NULL;
}

/* Every call below runs under the lock and first checks handle and port. */
#define BEGIN(handle, port) pthread_mutex_lock(&lock); Master *master = MasterOf(handle); int result = E_NONE; \
    if (!master) result = E_UNKNOWN_HANDLE; else if ((port) >= PORTS) result = E_WRONG_PARAMETER; else {
#define END } pthread_mutex_unlock(&lock); return result;

int IOL_GetUSBDevices(uint8_t *entries, int maxNumberOfEntries)
{
    pthread_mutex_lock(&lock);
    LoadMasters();
    int count = masterCount < maxNumberOfEntries ? masterCount : maxNumberOfEntries;
    memset(entries, 0, (size_t)maxNumberOfEntries * ENTRY_SIZE);
    for (int i = 0; i < count; i++)
        memcpy(entries + i * ENTRY_SIZE, masters[i].name, sizeof masters[i].name);
    pthread_mutex_unlock(&lock);
    return count;
}

int IOL_Create(char *device)
{
    pthread_mutex_lock(&lock);
    LoadMasters();
    int result = E_WRONG_PARAMETER;
    for (int i = 0; i < masterCount; i++)
        if (strcmp(masters[i].name, device) == 0)
        {
            result = masters[i].open ? E_GENERIC : i + 1;
            masters[i].open = 1;
        }
    pthread_mutex_unlock(&lock);
    return result;
}

int IOL_Destroy(int handle)
{
    BEGIN(handle, 0)
    master->open = 0;
    master->eventCount = 0;
    for (int i = 0; i < PORTS; i++) master->ports[i].mode = 0;
    END
}

int IOL_GetMasterInfo(int handle, TMasterInfo *info)
{
    BEGIN(handle, 0)
    const char *version = getenv("TMGIOLUSBIF20_STUB_VERSION");
    memset(info, 0, sizeof *info);
    if (!version || sscanf(version, "%hhu.%hhu.%hhu/%hhu.%hhu.%hhu", &info->Major, &info->Minor, &info->Build,
            &info->MajorStack, &info->MinorStack, &info->BuildStack) != 6)
        result = E_GENERIC;
    else
        strncpy(info->Version, version, sizeof info->Version - 1);
    END
}

int IOL_SetPortConfig(int handle, uint32_t port, TPortConfiguration *config)
{
    BEGIN(handle, port)
    if (master->ports[port].mode == 0 && config->TargetMode != 0) StartDevice(master, port);
    master->ports[port].mode = config->TargetMode;
    END
}

int IOL_GetModeEx(int handle, uint32_t port, TInfoEx *info, int onlyStatus)
{
    BEGIN(handle, port)
    uint32_t status = StatusOf(master, port);
    info->ActualMode = master->ports[port].mode;
    info->DeviceStatus = (uint8_t)status;
    if (!onlyStatus)
    {
        memset(info->COM, 0, sizeof info->COM);
        memcpy(info->COM, master->name, sizeof master->name);
        memset(info->DirectParameterPage, 0, sizeof info->DirectParameterPage);
        info->DirectParameterPage[4] = 0x11;                   /* RevisionID 1.1 */
        info->DirectParameterPage[5] = 0x80 | (PD_LENGTH - 1); /* ProcessDataIn: PD_LENGTH bytes */
        info->DirectParameterPage[6] = 0x80 | (PD_LENGTH - 1); /* ProcessDataOut: PD_LENGTH bytes */
    }
    END
}

static int ReadProcessData(int handle, uint32_t port, uint8_t *data, uint32_t *length, uint32_t *status)
{
    BEGIN(handle, port)
    *status = StatusOf(master, port);
    *length = (*status & 0xFF) == 1 ? PD_LENGTH : 0;
    memset(data, 0, 32);
    memcpy(data, master->ports[port].outputs, *length);
    END
}

/* The device's inputs echo its outputs, so both reads answer from the same buffer. */
int IOL_ReadInputs(int handle, uint32_t port, uint8_t *data, uint32_t *length, uint32_t *status)
{
    return ReadProcessData(handle, port, data, length, status);
}

int IOL_ReadOutputs(int handle, uint32_t port, uint8_t *data, uint32_t *length, uint32_t *status)
{
    return ReadProcessData(handle, port, data, length, status);
}

int IOL_WriteOutputs(int handle, uint32_t port, uint8_t *data, uint32_t length)
{
    BEGIN(handle, port)
    if (length > PD_LENGTH) result = E_WRONG_PARAMETER;
    else memcpy(master->ports[port].outputs, data, length);
    END
}

int IOL_ReadReq(int handle, uint32_t port, TParameter *parameter)
{
    BEGIN(handle, port)
    Param *param = FindParam(&master->ports[port], parameter->Index, parameter->SubIndex);
    parameter->Length = param ? param->length : 0;
    parameter->ErrorCode = param ? 0 : 0x80;
    parameter->AdditionalCode = param ? 0 : 0x11;
    if (param) memcpy(parameter->Result, param->data, param->length);
    else result = E_ISDU_ERROR;
    END
}

int IOL_WriteReq(int handle, uint32_t port, TParameter *parameter)
{
    BEGIN(handle, port)
    Port *p = &master->ports[port];
    parameter->ErrorCode = parameter->AdditionalCode = 0;
    Param *param = FindParam(p, parameter->Index, parameter->SubIndex);
    if (!param && p->paramCount < MAX_PARAMS) param = &p->params[p->paramCount++];
    if (!param) result = E_GENERIC;
    else
    {
        param->index = parameter->Index;
        param->subIndex = parameter->SubIndex;
        param->length = parameter->Length;
        memcpy(param->data, parameter->Result, parameter->Length);
    }
    END
}

int IOL_ReadEvent(int handle, TEvent *event, uint32_t *status)
{
    BEGIN(handle, 0)
    if (master->eventCount == 0) result = E_NO_EVT;
    else
    {
        *event = master->events[0];
        memmove(master->events, master->events + 1, --master->eventCount * sizeof(TEvent));
        *status = StatusOf(master, event->Port);
    }
    END
}
