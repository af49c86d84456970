// Stand-in for the Android Ultimate Plugin's text-to-speech locale enum (SpeechLocale): a plain stand-in.
public enum SpeechLocale
{
    ENGLISH,
    US
}
