// Stand-in for the SimpleJSON library: two screens import its namespace and use none of its types,
// so the empty namespace is all the game needs.
namespace SimpleJSON
{
}
