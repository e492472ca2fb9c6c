/*
 * Holds only nested enums, shared by name across scripts; for instance C_Game1 compares
 * C_Enums.HardLevel and C_Enums.Person and passes C_Enums.Animations values to persons.
 */
using UnityEngine;

public class C_Enums : MonoBehaviour {
public enum Language {EN,SP,FR,GE,ID,IT,PL,PT,RU};
public enum Person {Peppa,George,Grany,Mom,Dad};
public enum GameItems{Stick,Vedro,Leyka,Key,UmbrellaSmall,UmbrellaBig,Cap,Tapki,Cloak,Iron,Chair,Paper,Pen,Food,Box,Sack,Duster,Crowbar};
public enum HardLevel{Easy,Hard};
public enum Scenes{Map,Game8,Game9,Game10};
/// <summary>
/// PathBuild is not read through this enum in C_Game1, which writes the same name as a string
/// literal to PlayerPrefs.
/// </summary>
public enum PlayerPrefsKey{PathBuild};
public enum Animations{idle,talk,idleNorm,onBarrel,talkNorm,stick_pull,stick_take,walk,putBarrel,hook_wrong,hook_right,fromBarrel,watering,cactus,unlock,poliv,run,catchTheLatch,outOfLatch,onChair,fromChair,openDoor,upStairs,paperIn,paperOut,penPoke,openDrawer,parrotAttack,parrotEat,givesfood,laderUp,laderIdle,laderOpen,laderVert,upTower,fromTower,takeKey,pullBlanket,cobwebRemove,barkUnlock,barkIdle,barkRelease};
}
