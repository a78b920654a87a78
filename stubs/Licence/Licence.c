/*
 * Stand-in for the native licence manager libPeltator.System.FS.so. It answers every key as
 * invalid; the letter code is derived from the hardware id and program code the caller gives.
 */
#include <string.h>

int PeltatorLicVerifyKey(const char *hardwareId, const char *programmCode, const char *licenseKey)
{
	return 0;
}

int PeltatorLicVerifyKeyEx(const char *letterCode, const char *licenseKey)
{
	return 0;
}

int PeltatorLicVerifyKeyExW(const char *letterCode, const char *licenseKey)
{
	return 0;
}

/* Writes up to bufferSize letters A..Z, each mixed from both strings. */
int PeltatorLicGetLetterCode(const char *hardwareId, const char *programmCode, char **letterCode, int bufferSize)
{
	size_t hardwareLength = strlen(hardwareId), programLength = strlen(programmCode);
	unsigned hash = 17;
	int i, length = bufferSize < 9 ? bufferSize : 9;

	if (hardwareLength == 0 || programLength == 0)
		return 0;
	for (i = 0; i < length; i++)
	{
		hash = hash * 31 + (unsigned char)hardwareId[i % hardwareLength] + (unsigned char)programmCode[i % programLength];
		(*letterCode)[i] = (char)('A' + hash % 26);
	}
	(*letterCode)[length] = '\0';
	return 1;
}
