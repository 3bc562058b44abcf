using UnityEngine;
using System.Linq;
using System;

/// <summary>
/// Member names are lowercase, likely passed as text in direction requests, so renaming changes
/// that text.
/// </summary>
public enum OnlineMapsFindDirectionAvoid
{
    none,
    tolls,
    highways,
    ferries
}

public enum OnlineMapsFindDirectionMode
{
    driving,
    walking,
    bicycling,
    transit
}

public enum OnlineMapsFindDirectionUnits
{
    metric,
    imperial
}

public enum OnlineMapsLocationServiceMarkerType
{
    twoD,
    threeD
}

/// <summary>
/// Variants of image alignment.
/// </summary>
public enum OnlineMapsAlign
{
    TopLeft,
    Top,
    TopRight,
    Left,
    Center,
    Right,
    BottomLeft,
    Bottom,
    BottomRight
}

/// <summary>
/// The state of the buffer. Used for asynchronous operations.
/// </summary>
public enum OnlineMapsBufferStatus
{
    /// <summary>
    /// Values follow declaration order, so start sits after complete numerically; do not compare
    /// these by order.
    /// </summary>
    wait,
    working,
    complete,
    start,
    disposed
}

/// <summary>
/// Event type.
/// </summary>
public enum OnlineMapsEvents
{
    /// <summary>
    /// Redraw map, when position has changed.
    /// </summary>
    changedPosition,
    /// <summary>
    /// Redraw map, when zoom has changed.
    /// </summary>
    changedZoom
}

/// <summary>
/// Mode of rendering marker (used marker2D and marker3D only).
/// </summary>
public enum OnlineMapsMarker2DMode
{
    /// Marker is placed on the map and is arranged to the real world. Examples: the bounds of the forest or the house.
    flat,
    /// Marker always looks at the camera. Examples: a historic postcard or tag.
    billboard
}

/// <summary>
/// Type of range for markers.
/// </summary>
public enum OnlineMapsPositionRangeType
{
    /// <summary>
    /// Maximum and minimum range available for map the center.
    /// </summary>
    center,
    /// <summary>
    /// Maximum and minimum range available in the current border.
    /// </summary>
    border
}

public enum OnlineMapsProviderEnum
{
    arcGis,
    google,
    nokia,
    mapQuest,
    virtualEarth,
    openStreetMap,
    sputnik,
    aMap,
    /// <summary>
    /// Pinned to 999 so it stays apart from the built-in providers if more are added.
    /// </summary>
    custom = 999
}

/// <summary>
/// The state of the request. Used for asynchronous request.
/// </summary>
public enum OnlineMapsQueryStatus
{
    /// <summary>
    /// downloading is the default value 0, so a fresh field reads as downloading.
    /// </summary>
    downloading,
    success,
    error,
    disposed
}

/// <summary>
/// Type of the query.
/// </summary>
public enum OnlineMapsQueryType
{
    /// <summary>
    /// none is 0, the default for an unset field.
    /// </summary>
    none,
    location,
    direction,
    osm,
    places,
    autocomplete,
    elevation,
    geonames,
    placeDetails,
    ors
}

/// <summary>
/// Connector Mode
/// </summary>
public enum OnlineMapsRWTConnectorMode
{
    /// Marker is locked by the coordinates.
    markerOnPosition,
    /// Map is always focused on the coordinates.
    centerOnPosition
}

/// <summary>
/// Mode of position of connector.
/// </summary>
public enum OnlineMapsRWTConnectorPositionMode
{
    /// <summary>
    /// Position as the transform.
    /// </summary>
    transform,
    /// <summary>
    /// Position as the coordinates.
    /// </summary>
    coordinates,
    /// <summary>
    /// Position as the point of scene.
    /// </summary>
    scenePosition
}

/// <summary>
/// Type of target object for drawing map.
/// </summary>
public enum OnlineMapsRedrawType
{
    /// Redraw the whole map, and all tiles.
    full,
    /// Redraw specified range of tiles.
    area,
    /// Redraws the map without redrawing tiles.
    move,
    /// <summary>
    /// Nothing is redrawn.
    /// </summary>
    none
}

/// <summary>
/// Tooltip display mode.
/// </summary>
public enum OnlineMapsShowMarkerTooltip
{
    onHover,
    onPress,
    always,
    none
}

/// <summary>
/// Type of source of tiles.
/// </summary>
public enum OnlineMapsSource
{
    /// Tiles are always requesting from the internet.
    Online,
    /// Tiles are always load from Resources. Using the path tilesetPath.
    Resources,
    /// Tiles are loading from Resources, if not found, it is loaded from the Internet.
    ResourcesAndOnline
}

/// <summary>
/// Type of target object for drawing map.
/// </summary>
public enum OnlineMapsTarget
{
    /// Map is drawing in regular texture.
    texture,
    /// Map is drawing in tileset.
    tileset
}

/// <summary>
/// Chooses whether a 2D marker's visibility on the tileset is judged by its pivot point or its full
/// bounds.
/// </summary>
public enum OnlineMapsTilesetCheckMarker2DVisibility
{
    pivot,
    bounds
}

/// <summary>
/// Tile state.
/// </summary>
public enum OnlineMapsTileStatus
{
    /// <summary>
    /// none is 0, so an unset tile reads as none.
    /// </summary>
    none,
    loading,
    loaded,
    loadedFromCache,
    error,
    disposed
}

/// <summary>
/// Lowercase names, likely turned into text for requests, so renaming changes that text.
/// </summary>
public enum GoogleMapColor
{ 
black, 
brown, 
green, 
purple, 
yellow, 
blue, 
gray, 
orange, 
red, 
white };

/// <summary>
/// Names may be used as text, so keep their spelling.
/// </summary>
public enum GoogleMapType
{ 
RoadMap, 
Satellite, 
Terrain, 
Hybrid };
