/* Stand-in for Windows Installer's msi.dll (MsiEnumRelatedProducts, the one function part 004 imports), built as
   libmsi.so, where Mono finds it for DllImport("msi.dll"). This machine has no Windows Installer products, so no
   product is related to any upgrade code: the enumeration ends at once. */

#define ERROR_NO_MORE_ITEMS 259u

unsigned int MsiEnumRelatedProducts(const char *upgradeCode, unsigned int reserved, unsigned int productIndex, char *productBuf)
{
    (void)upgradeCode;
    (void)reserved;
    (void)productIndex;
    (void)productBuf;
    return ERROR_NO_MORE_ITEMS;
}
