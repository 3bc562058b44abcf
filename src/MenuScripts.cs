/*
 * Defines the numbered menu screens the app can switch between, and the header styles a screen can
 * use.
 */
using SimpleJSON;
using UnityEngine;
using System.Net.Security;


/// <summary>
/// Each value is set explicitly, so reordering members keeps their numbers.
/// </summary>
public enum MenuEnum { 
Map = 1, 
Messages = 2,
Profile = 3,
About = 4,
SpotList = 5,
CollectFish = 6,
ComposeMessage = 7,
Feedback = 8,
Karma = 9,
MarkTransaction = 10,
Options = 11,
Exchange = 12,
TransactionSummary = 13,
TransactionFinish = 14,
TransactionFailure = 15,
Upgrade = 16,
SpotDetails = 17,
MainMenu = 18
};

public enum HeaderType
{
    Home,
    Sub,
    None
};
