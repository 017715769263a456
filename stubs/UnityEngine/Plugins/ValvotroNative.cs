// Stand-in for the native SDK bridge ValvotroNative: only its SDK error code "ok" is read. It is a constant
// zero, which C# compares with any enum (the game compares it with its own SdkLoginErrorCode).
public static class ValvotroNative {
    public static class SdkErrorCode {
        public const int ok = 0;
    }
}
