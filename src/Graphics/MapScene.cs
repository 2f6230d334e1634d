using System;
using UnityEngine;
using IxroMex.Config;

namespace IxroMex.Graphics {
 /// <summary>
 /// Centres the map on the location of the stage set by SetInitMapLocation when the map scene
 /// starts. The stage is kept for later visits; opening its location happens once.
 /// </summary>
 public class MapScene : MonoBehaviour
 {
  [Serializable]
  public sealed class StageLocation
  {
   public Stage stage;
   public MapLocationBehaviour location;
  }

  public MapViewController mapViewController;
  public StageLocation[] stageLocations;

  private static Stage? initStage;
  private static bool initOpenMission;

  /// <summary>
  /// With openMission set, the location is also clicked once the map is centred on it, which
  /// opens its mission.
  /// </summary>
  public static void SetInitMapLocation(Stage stage, bool openMission)
  {
   initStage = stage;
   initOpenMission = openMission;
  }

  private void Start()
  {
   if (initStage == null)
   {
    return;
   }
   foreach (StageLocation stageLocation in stageLocations)
   {
    if (stageLocation.stage == initStage.Value)
    {
     MapLocationBehaviour location = stageLocation.location;
     if (initOpenMission)
     {
      mapViewController.CenterMapAt(location.transform, location.onClick.Invoke);
     }
     else
     {
      mapViewController.CenterMapAt(location.transform);
     }
     initOpenMission = false;
     break;
    }
   }
  }
 }
}
