/* Stand-in for Windows Installer's msi.dll: answers from the products file named by MSI_PRODUCTS. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static char line[3][1024];

static int find(int column, const char *key, unsigned index)
{
    FILE *f = fopen(getenv("MSI_PRODUCTS"), "r");
    int found = 0;
    if (!f)
        return 0;
    while (!found && fscanf(f, " %1023s %1023s %1023[^\n]", line[0], line[1], line[2]) == 3)
        found = !strcmp(line[column], key) && !index--;
    fclose(f);
    return found;
}

int MsiEnumRelatedProducts(const char *upgradeCode, unsigned reserved, unsigned index, char *product)
{
    if (!find(0, upgradeCode, index))
        return 259;
    strcpy(product, line[1]);
    return 0;
}

int MsiGetProductInfo(const char *product, const char *property, char *value, int *len)
{
    if (!find(1, product, 0))
        return 1605;
    if (strcmp(property, "InstallLocation"))
        return 1608;
    *len = strlen(strcpy(value, line[2]));
    return 0;
}
