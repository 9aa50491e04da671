/*
 * Stand-in for swox.dll, the native job queue of the VALNEREL engine that NorviVo loads from its folder.
 * The engine itself is not here: this library only hands NorviVo the jobs written into a text file and records
 * what NorviVo hands back.
 *
 * swox_jobs.txt (next to this library): one job a line, the fields separated by tabs, in the order GetEbicsJob
 * hands them out: job number, job code, detail, contract file, data file, order parameters, institute number,
 * log folder, contract folder. In a field "\n" stands for a line break (the order parameters hold lines such as
 * "1.EBICS=RCV(STA)"), "\t" for a tab and "\\" for a backslash. Empty lines and lines starting with '#' are skipped.
 * swox_results.txt (next to this library): each SaveJobResult, SetEbicsContractDetails and VALNEREL_AddContract
 * call is appended as one line, the call's name and its arguments separated by tabs, escaped the same way.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#if defined(__i386__)
#define SWOXAPI __attribute__((stdcall))
#else
#define SWOXAPI
#endif

#define MAX_JOBS 256
#define NUM_FIELDS 9

static char *jobs[MAX_JOBS][NUM_FIELDS];
static int jobCount;
static int nextJob;

/* The folder this library was loaded from, with a trailing slash. */
static void LibraryFolder(char *folder, size_t size)
{
	Dl_info info;
	folder[0] = '\0';
	if (dladdr((void *)&LibraryFolder, &info) && info.dli_fname) {
		snprintf(folder, size, "%s", info.dli_fname);
		char *slash = strrchr(folder, '/');
		if (slash)
			slash[1] = '\0';
		else
			folder[0] = '\0';
	}
}

static FILE *OpenInFolder(const char *name, const char *mode)
{
	char path[4096];
	LibraryFolder(path, sizeof(path));
	strncat(path, name, sizeof(path) - strlen(path) - 1);
	return fopen(path, mode);
}

static char *Unescape(const char *from, size_t length)
{
	char *to = malloc(length + 1), *out = to;
	for (size_t i = 0; i < length; i++) {
		if (from[i] == '\\' && i + 1 < length && strchr("nt\\", from[i + 1])) {
			i++;
			*out++ = from[i] == 'n' ? '\n' : from[i] == 't' ? '\t' : '\\';
		} else {
			*out++ = from[i];
		}
	}
	*out = '\0';
	return to;
}

static void FreeJobs(void)
{
	for (int j = 0; j < jobCount; j++)
		for (int f = 0; f < NUM_FIELDS; f++)
			free(jobs[j][f]);
	jobCount = nextJob = 0;
}

/* Reads the queue anew: each run of NorviVo starts by asking for the number of jobs. */
SWOXAPI int GetEbicsJobNumber(void)
{
	char line[65536];
	FreeJobs();
	FILE *file = OpenInFolder("swox_jobs.txt", "r");
	if (!file)
		return 0;
	while (jobCount < MAX_JOBS && fgets(line, sizeof(line), file)) {
		line[strcspn(line, "\r\n")] = '\0';
		if (line[0] == '\0' || line[0] == '#')
			continue;
		const char *start = line;
		for (int f = 0; f < NUM_FIELDS; f++) {
			size_t length = strcspn(start, "\t");
			jobs[jobCount][f] = Unescape(start, length);
			start += length;
			if (*start == '\t')
				start++;
		}
		jobCount++;
	}
	fclose(file);
	return jobCount;
}

/* 1 while a queued job is ready to be read, else 0. */
SWOXAPI int GetEbicsJobState(void)
{
	return nextJob < jobCount ? 1 : 0;
}

static void CopyField(char *target, int size, const char *value)
{
	if (target && size > 0)
		snprintf(target, (size_t)size, "%s", value);
}

SWOXAPI int GetEbicsJob(int *jobNr, int *jobCode, char *detail, int detailSize, char *contractFile, int contractFileSize,
	char *dataFile, int dataFileSize, char *orderParams, int orderParamsSize, int *bc, char *logFolder, int logFolderSize,
	char *contractFolder, int contractFolderSize)
{
	if (nextJob >= jobCount)
		return -1;
	char **job = jobs[nextJob++];
	*jobNr = atoi(job[0]);
	*jobCode = atoi(job[1]);
	CopyField(detail, detailSize, job[2]);
	CopyField(contractFile, contractFileSize, job[3]);
	CopyField(dataFile, dataFileSize, job[4]);
	CopyField(orderParams, orderParamsSize, job[5]);
	*bc = atoi(job[6]);
	CopyField(logFolder, logFolderSize, job[7]);
	CopyField(contractFolder, contractFolderSize, job[8]);
	return 0;
}

static void WriteEscaped(FILE *file, const char *value)
{
	for (; value && *value; value++) {
		if (*value == '\r')
			continue;
		if (*value == '\n')
			fputs("\\n", file);
		else if (*value == '\t')
			fputs("\\t", file);
		else if (*value == '\\')
			fputs("\\\\", file);
		else
			fputc(*value, file);
	}
}

/* Appends one result line: the call's name, then its arguments ('i' an int, 's' a string). */
static int AppendResult(const char *call, const char *types, ...)
{
	FILE *file = OpenInFolder("swox_results.txt", "a");
	if (!file)
		return -1;
	va_list args;
	va_start(args, types);
	fputs(call, file);
	for (const char *t = types; *t; t++) {
		fputc('\t', file);
		if (*t == 'i')
			fprintf(file, "%d", va_arg(args, int));
		else
			WriteEscaped(file, va_arg(args, const char *));
	}
	va_end(args);
	fputc('\n', file);
	fclose(file);
	return 0;
}

SWOXAPI int SaveJobResult(const char *jobNr, int jobRc, const char *jobStart, const char *jobEnd, const char *filenameDtaProtocol,
	const char *jobRcText, const char *filename, const char *logFile, const char *reserved, const char *protocol, int bc)
{
	return AppendResult("SaveJobResult", "sissssssssi", jobNr, jobRc, jobStart, jobEnd, filenameDtaProtocol, jobRcText, filename,
		logFile, reserved, protocol, bc);
}

SWOXAPI int SetEbicsContractDetails(const char *uniqueInstCode, const char *hostId, const char *partnerId)
{
	return AppendResult("SetEbicsContractDetails", "sss", uniqueInstCode, hostId, partnerId);
}

/* The contract is recorded; its key, handed back in contractKey, is institute/host/partner/user. */
SWOXAPI int VALNEREL_AddContract(const char *dbDir, int pairingMode, const char *uniqueInstCode, const char *userId,
	const char *hostId, const char *partnerId, const char *param1, const char *param2, const char *param3, char *contractKey)
{
	if (contractKey)
		sprintf(contractKey, "%.64s/%.64s/%.64s/%.64s", uniqueInstCode, hostId, partnerId, userId);
	return AppendResult("VALNEREL_AddContract", "sisssssss", dbDir, pairingMode, uniqueInstCode, userId, hostId, partnerId,
		param1, param2, param3);
}
