/* Stand-in for the iOS ad SDK's native function loadNextAd (SDKArgsEventHandle declares it as
   __Internal): it asks no ad server and prints the request it gets. */
#include <stdio.h>

void loadNextAd(int type, const char *cid, const char *lastPass)
{
    printf("ad SDK: loadNextAd type %d cid %s lastPass %s\n", type, cid ? cid : "", lastPass ? lastPass : "");
    fflush(stdout);
}
