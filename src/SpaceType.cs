/// <summary>
/// Defines public or private space types and the possible listing states.
/// </summary>
public enum SpaceType
{
    Public, 
    Private
};

public enum ListingStatus
{
    Listed, 
    Returning, 
    Traded, 
    Cancelled
};
