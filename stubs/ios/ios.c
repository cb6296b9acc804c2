/* Stand-in for the iOS app's native functions that IOSInterface and ReturnEvent call through
 * [DllImport("__Internal")]. Built into lib__Internal.so beside the binaries; each prints its call
 * as the app receiving it. */
#include <stdio.h>

static void app_receives(const char *name, const char *arg)
{
    printf("[ios] %s(\"%s\")\n", name, arg ? arg : "");
    fflush(stdout);
}

#define APP_FUNCTION(name) void name(const char *arg) { app_receives(#name, arg); }

APP_FUNCTION(_OpenUserList)
APP_FUNCTION(_OpenChatRoom)
APP_FUNCTION(_ThumbUp)
APP_FUNCTION(_OpenShare)
APP_FUNCTION(_OpenButton)
APP_FUNCTION(_Finish)
APP_FUNCTION(_GetUserData)
APP_FUNCTION(_OpenPhotoFrameList)
APP_FUNCTION(_OpenPictureList)
APP_FUNCTION(_OpenMessage)
APP_FUNCTION(_IsSaveData)
APP_FUNCTION(_OpenArtInfo)
APP_FUNCTION(_OpenMall)
APP_FUNCTION(_GoToExpo)
APP_FUNCTION(_SaveOk)
APP_FUNCTION(_SaveFailure)
APP_FUNCTION(_Return)
