/*
 * Declares an internal configuration class with no fields, methods or behavior.
 */
namespace DanmuMusic.Conf {
    class InfoConf
    {
    }
}
