// Stands in for the SKGL licence-key library: no key is ever accepted, so the free limit stays in force.
namespace SKGL;

public class Validate
{
    public string secretPhase { get; set; }
    public string Key { get; set; }
    public bool IsValid => false;
}
