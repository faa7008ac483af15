/*
 * A platform contract that maps a string to its first pinyin letters.
 */
namespace FenviVex.Services
{
    public interface IFirstPinYinChar
    {
        string GetFirstPinYin(string str);
    }
}
