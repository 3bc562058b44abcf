/*
 * Keeps a single persistent map controller whose static methods lay out map tiles and place
 * listing and user markers in world space. CenterMap is the entry point. It clears every tile and
 * marker and stores the new centre. It then builds the centre tile at the current zoom, plus
 * centre tiles one zoom level out and in, and asks the database for listings near the centre.
 * Tiles live per zoom level in static TileList grids, and markers live in a static dictionary
 * keyed by the listing or user they show. World positions come from CoordToWorldPos, which
 * measures offsets from the stored centre, so the centre must be set before tiles or markers are
 * placed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MapManager : MonoBehaviour
{
    public UIInput search;
    public UIPanel map;

    /// <summary>
    /// Tile grids keyed by zoom level. A grid is created the first time its zoom is needed; Clear
    /// empties it but keeps it.
    /// </summary>
    public static Dictionary<int, TileList> maps = new Dictionary<int, TileList>();
    public static Dictionary<int, float> lat = new Dictionary<int, float>();
    /// <summary>
    /// Markers keyed by the Listing or User they represent. Dictionary.Add throws on a duplicate
    /// key, so RemoveMarker must run before AddMarker for the same key.
    /// </summary>
    public static Dictionary<object, Marker> markers = new Dictionary<object, Marker>();

    private static Coordinates _center;
    private static int _zoom = 14;
	public static int size = 640;
    public static Coordinates center { get { return _center; } set { _center = value; } }
    /// <summary>
    /// Setting zoom only moves the camera and loads no tiles. The camera sits half a unit above the
    /// layer where that zoom's tiles lie (y = 14 - zoom), and its orthographic size follows scale:
    /// at zoom 14 the camera y is 0.5 and size 0.25; at zoom 13 they become 1.5 and 0.5.
    /// </summary>
    public static int zoom { get { return _zoom; } set { _zoom = value; Vector3 pos = Camera.main.transform.position; Camera.main.transform.position = new Vector3(pos.x, 14.5f - _zoom, pos.z); Camera.main.orthographicSize = 0.25f * scale; } }
    public static int x { get; private set; }
    public static int y { get; private set; }

    /// <summary>
    /// World size of one tile at the current zoom. It is 1 at zoom 14 and doubles per level out, so
    /// zoom 12 gives 4 and zoom 16 gives 0.25.
    /// </summary>
    public static float scale { get { return Mathf.Pow(2, 14 - zoom); } }
    public static bool isLoaded { get; private set; }

    public Transform mapPrefab;
    public Transform spotPrefab;
    public Transform spotNGUIPrefab;
    public Transform claimNGUIPrefab;
    public Transform sellNGUIPrefab;
    public Transform userLocPrefab;
    public Transform otherUserLocPrefab;
    /// <summary>
    /// NGUI's drag component on the map, moving the map camera.
    /// </summary>
    public UIDragCamera drag;

    private static MapManager _instance;

    /// <summary>
    /// The first instance becomes the singleton that every static method works through, and it
    /// survives scene loads. Any later instance removes its own component.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(this);
        }
    }

    /// <summary>
    /// Frees the singleton slot so a later instance can register.
    /// </summary>
    void OnDestroy()
    {
        if (_instance == this)
            _instance = null;
    }

    /// <summary>
    /// TileList reads its prefab and parent from statics, so these must be set before the first
    /// tile is created.
    /// </summary>
    public void Start()
    {
        TileList.mapPrefab = mapPrefab;
        TileList.parent = transform;
        isLoaded = false;
    }

    public static void CenterGPS()
    {
        _instance.StartCoroutine(_instance._CenterGPS());
    }

    /// <summary>
    /// Starts the location service if it is not running, with 3 m accuracy and 3 m update distance.
    /// It polls every 0.1 s until the service leaves Initializing, then centres the map on the
    /// user. It logs and stops if the user disabled location or initialisation failed.
    /// </summary>
    IEnumerator _CenterGPS()
    {
        if (!Input.location.isEnabledByUser)
        {
            Debug.LogWarning("Location services are not enabled");
            yield break;
        }

        if (Input.location.status != LocationServiceStatus.Running)
        {
            Input.location.Start(3f, 3f);
            Input.compass.enabled = true;
        }

        while (Input.location.status == LocationServiceStatus.Initializing)
        {
            yield return new WaitForSeconds(0.1f);
        }

        if (Input.location.status == LocationServiceStatus.Failed)
        {
            Debug.LogError("Location services failed to initialize");
            yield break;
        }

        UserLocation userLoc = GetUserLocation();
        if (userLoc != null)
            CenterMap(userLoc.coord);
    }

    /// <summary>
    /// Returns null unless the location service is running. The heading is the compass's true
    /// heading when the compass is on, otherwise 0.
    /// </summary>
    public static UserLocation GetUserLocation()
    {
        if (Input.location.status == LocationServiceStatus.Running)
        {
            LocationInfo locInfo = Input.location.lastData;
            if (Input.compass.enabled)
                return new UserLocation(locInfo.latitude, locInfo.longitude, Input.compass.trueHeading);
            return new UserLocation(locInfo.latitude, locInfo.longitude, 0);
        }
        return null;
    }

    public void Submit()
    {
        // The geocoder answers through SetMaps.
        Geocode.GetGeocode(_instance.search.value, SetMaps);
    }

    /// <summary>
    /// Ignores any response other than OK. Centres on the first match and only logs the others.
    /// </summary>
    public static void SetMaps(Geocode.Response response, List<MapLocation> loclist)
    {
        if (response != Geocode.Response.OK)
        {
            return;
        }

        if (loclist.Count > 0)
        {
            CenterMap(loclist[0]);
            foreach (MapLocation maploc in loclist)
            {
                Debug.Log(maploc.name + ": " + maploc.center);
            }
        }
    }

    public static void CenterMap(MapLocation loc)
    {
        CenterMap(loc.center);
    }

    public static void CenterMap(Coordinates loc)
    {
        // Clearing also moves the camera back to the origin, where tile (0, 0) sits.
        Clear();
        center = loc;

        if (!maps.ContainsKey(zoom))
            maps[zoom] = new TileList(zoom);

        GoogleMap gmap = maps[zoom].Get(0, 0);
        gmap.centerLocation = center;
        gmap.Refresh();
        isLoaded = true;
        
        DatabaseController.GetListings(GetListingsCallback, loc);
        // The player's marker needs a position, so it is placed only while the location service runs.
        if (GetUserLocation() != null)
            PlaceUserMarker(User.player);
        // Prepares the centre tile one zoom level out and one in, staying within zoom 4 to 16: at
        // zoom 14, tiles for 13 and 15 are added; at zoom 4, only zoom 5.
        if (zoom > 4)
            AddMap(0, 0, zoom - 1);
        if (zoom < 16)
            AddMap(0, 0, zoom + 1);
    }

    public static void Clear()
    {
        foreach (TileList tileList in maps.Values)
        {
            tileList.Clear();
        }

        foreach (Marker marker in markers.Values)
        {
            Destroy(marker.mapPos.gameObject);
            // The widget's root goes too; a marker left from an unloaded scene is already gone.
            if (marker != null)
                Destroy(marker.transform.parent.gameObject);
        }
        markers.Clear();
        Listing.Clear();

        Camera.main.transform.position = new Vector3(0, Camera.main.transform.position.y, 0);
    }

    public static void AddMap(int x, int y)
    {
        AddMap(x, y, zoom);
    }

    /// <summary>
    /// Adds tile (x, y) at zoom z unless it already exists. It finds the tile's centre by walking y
    /// tile heights in latitude and x tile widths in longitude from the map centre, then requests
    /// listings around that point.
    /// </summary>
    public static void AddMap(int x, int y, int z)
    {
        if (!maps.ContainsKey(z))
            maps[z] = new TileList(z);
        else if (maps[z].MapExists(x, y))
            return;

        GoogleMap gmap = maps[z].Get(x, y);

        Coordinates loc = center;
        List<Coordinates> corners = MercatorProjection.GetCorners(_center, z, size, size);
        float lngDiff = corners[0].lng - corners[1].lng;

        // Latitude is stepped one tile at a time, recomputing corners at each new centre, because
        // a Mercator tile's latitude span changes with latitude. With half-heights h north and h
        // south, a step adds 3h - h = 2h, one tile height.
        if (y > 0)
        {
            for (int i = 0; i < y; i++)
            {
                if (i != 0)
                    corners = MercatorProjection.GetCorners(loc, z, size, size);

                loc = new Coordinates(loc.lat + (corners[0].lat - loc.lat) * 3 - (loc.lat - corners[1].lat), loc.lng);
            }
        }
        else if (y < 0)
        {
            for (int i = 0; i > y; i--)
            {
                if (i != 0)
                    corners = MercatorProjection.GetCorners(loc, z, size, size);

                loc = new Coordinates(loc.lat - (loc.lat - corners[1].lat) * 3 + (corners[0].lat - loc.lat), loc.lng);
            }
        }

        // Longitude is linear in Mercator, so the offset is simply x times one tile's longitude
        // span.
        loc = new Coordinates(loc.lat, loc.lng + lngDiff * x);

        gmap.centerLocation = loc;
        gmap.Refresh();
        
        DatabaseController.GetListings(GetListingsCallback, loc);
    }

    public static void ZoomOut()
    {
        zoom--;
    }

    public static void ZoomIn()
    {
        zoom++;
    }

    /// <summary>
    /// Handles each listing only the first time its id is seen; known ids are skipped. An unclaimed
    /// listing (buyer id "null") or one claimed by the player gets a marker. One claimed by another
    /// user gets none, and if the player is its seller it goes to ExchangeDetails. Responses other
    /// than SUCCESS change nothing.
    /// </summary>
    private static void GetListingsCallback(DatabaseResponse response, SimpleJSON.JSONNode node)
    {
        switch (response)
        {
            case DatabaseResponse.SUCCESS:
                foreach (SimpleJSON.JSONNode listingNode in node["listings"].Childs)
                {
                    int id = listingNode["id"].AsInt;
                    Listing listing = Listing.Get(id);
                    if (listing == null)
                    {
                        listing = Listing.Load(listingNode);
                        if (listingNode["buyer"]["id"].Value != "null")
                        {
                            listing.buyerCar = Car.Load(listingNode["buyer"]["car"]);
                            if (listingNode["buyer"]["id"].AsInt == User.player.id)
                            {
                                listing.buyer = User.player;
                                PlaceListingMarker(listing);
                            }
                            else
                            {
                                listing.buyer = User.Add(listingNode["buyer"]["id"].AsInt, listingNode["buyer"]["username"].Value, listingNode["buyer"]["karma"].AsInt, 0, null);
                                if (listingNode["user"]["id"].AsInt == User.player.id)
                                {
                                    ExchangeDetails.SetListing(listing);
                                }
                            }
                        }
                        else
                        {
                            PlaceListingMarker(listing);
                        }
                    }
                }
                break;
            case DatabaseResponse.NO_RESULTS:
                break;
        }
    }

    public static void RemoveListingMarker(Listing listing)
    {
        // Drops the marker entry and destroys both its widget and its world anchor.
        Destroy(RemoveMarker(listing).gameObject);
    }

    /// <summary>
    /// Picks the widget by the player's role: claim when the player is the buyer, sell when the
    /// seller, spot otherwise. An existing marker's world anchor is reused, so the widget is
    /// swapped in place.
    /// </summary>
    public static void PlaceListingMarker(Listing listing)
    {
        if (listing.buyer == User.player)
            AddMarker(listing, RemoveMarker(listing), _instance.claimNGUIPrefab.gameObject);
        else if (listing.user == User.player)
            AddMarker(listing, RemoveMarker(listing), _instance.sellNGUIPrefab.gameObject);
        else
            AddMarker(listing, RemoveMarker(listing), _instance.spotNGUIPrefab.gameObject);
    }

    /// <summary>
    /// The player gets the own-location widget; any other user gets the other-user widget.
    /// </summary>
    public static void PlaceUserMarker(User user)
    {
        if (user == User.player)
            AddMarker(user, RemoveMarker(user), _instance.userLocPrefab.gameObject);
        else
            AddMarker(user, RemoveMarker(user), _instance.otherUserLocPrefab.gameObject);
    }

    /// <summary>
    /// Returns the marker's world anchor. For an existing marker, the anchor is kept while its
    /// widget is destroyed and its entry removed. Otherwise a new anchor is made from spotPrefab at
    /// the listing's world position.
    /// </summary>
    private static Transform RemoveMarker(Listing listing)
    {
        Transform mapPos;
        if (markers.ContainsKey(listing))
        {
            mapPos = markers[listing].mapPos;
            Destroy(markers[listing].transform.parent.gameObject);
            markers.Remove(listing);
        }
        else
        {
            mapPos = Instantiate(_instance.spotPrefab) as Transform;
            mapPos.parent = _instance.transform;
            mapPos.position = CoordToWorldPos(listing.location.coordinates);
        }
        return mapPos;
    }

    /// <summary>
    /// Works as for listings. For the player, the position comes from GetUserLocation, so the
    /// location service must be running, which CenterMap checks first.
    /// </summary>
    private static Transform RemoveMarker(User user)
    {
        Transform mapPos;
        if (markers.ContainsKey(user))
        {
            mapPos = markers[user].mapPos;
            Destroy(markers[user].transform.parent.gameObject);
            markers.Remove(user);
        }
        else
        {
            mapPos = Instantiate(_instance.spotPrefab) as Transform;
            mapPos.parent = _instance.transform;
            if (user == User.player)
                mapPos.position = CoordToWorldPos(GetUserLocation().coord);
            else
                mapPos.position = CoordToWorldPos(user.location.coord);
        }
        return mapPos;
    }

    /// <summary>
    /// Builds the widget under the map panel, links it to its listing and anchor, registers it,
    /// then lets Reposition place it.
    /// </summary>
    private static void AddMarker(Listing listing, Transform transform, GameObject prefab)
    {
        GameObject marker = NGUITools.AddChild(_instance.map.gameObject, prefab);

        ListingMarker listingMarker = marker.GetComponentInChildren<ListingMarker>();
        listingMarker.listing = listing;
        markers.Add(listing, listingMarker);
        listingMarker.mapPos = transform;

        listingMarker.Reposition();
    }

    /// <summary>
    /// Same as for listings, except no user is set on the widget itself.
    /// </summary>
    private static void AddMarker(User user, Transform transform, GameObject prefab)
    {
        GameObject marker = NGUITools.AddChild(_instance.map.gameObject, prefab);
        UserLocMarker userMarker = marker.GetComponentInChildren<UserLocMarker>();
        markers.Add(user, userMarker);
        userMarker.mapPos = transform;

        userMarker.Reposition();
    }

    public static void EnableControls()
    {
        _instance.drag.enabled = true;
    }

    public static void DisableControls()
    {
        _instance.drag.enabled = false;
    }

    public static void ToggleControls()
    {
        _instance.drag.enabled = !_instance.drag.enabled;
    }

    /// <summary>
    /// Pans the camera over the user's position, or back to the origin when no location is
    /// available, keeping its height. It then has every marker Reposition.
    /// </summary>
    public static void CenterOnUser()
    {
        UserLocation userLoc = GetUserLocation();
        if (userLoc != null)
        {
            Vector3 pos = CoordToWorldPos(userLoc.coord);
            Camera.main.transform.position = new Vector3(pos.x, Camera.main.transform.position.y, pos.z);
        }
        else
        {
            Camera.main.transform.position = new Vector3(0, Camera.main.transform.position.y, 0);
        }
        foreach (Marker marker in markers.Values)
        {
            marker.Reposition();
        }
    }

    /// <summary>
    /// Gives the offset from center in world units, where tiles sit, with latitude on z: tile spans at
    /// the current zoom times scale. A point one zoom-14 tile width east of centre gets x = 1.
    /// </summary>
    public static Vector3 CoordToWorldPos(Coordinates coord)
    {
        List<Coordinates> corners = MercatorProjection.GetCorners(_center, zoom, size, size);
        float lngDiff = corners[0].lng - corners[1].lng;
        float latDiff = corners[0].lat - corners[1].lat;

        // The y value matches the current zoom's tile layer. At zoom 13, a point half a tile width
        // away in longitude gives x = 0.5 * 2 = 1, half of a zoom-13 tile, which is 2 units wide.
        return new Vector3((coord.lng - center.lng) / lngDiff * scale, 14 - zoom, (coord.lat - center.lat) / latDiff * scale);
    }

    /// <summary>
    /// Grid of tiles for one zoom level, keyed by x then y, filled lazily.
    /// </summary>
    public class TileList
    {
        private int zoom;
        private float scale;
        public static Transform parent;
        public static Transform mapPrefab;

        Dictionary<int, Dictionary<int, GoogleMap>> maps = new Dictionary<int, Dictionary<int, GoogleMap>>();

        public TileList(int zoom)
        {
            this.zoom = zoom;
            scale = Mathf.Pow(2, 14 - zoom);
        }

        public bool MapExists(int x, int y)
        {
            if (!maps.ContainsKey(x))
                return false;
            if (!maps[x].ContainsKey(y))
                return false;
            return true;
        }

        /// <summary>
        /// Returns the existing tile at (x, y) or creates one at (x * scale, 14 - zoom, y * scale),
        /// scaled so neighbouring tiles abut: at zoom 13, tile (1, 0) sits at x = 2 and is 2 units
        /// wide.
        /// </summary>
        public GoogleMap Get(int x, int y)
        {
            if (!maps.ContainsKey(x))
                maps.Add(x, new Dictionary<int, GoogleMap>());

            if (maps[x].ContainsKey(y))
                return maps[x][y];

            Transform mapT = Instantiate(mapPrefab, new Vector3(x * scale, 14 - zoom, y * scale), mapPrefab.rotation) as Transform;
            mapT.name = "Map Z" + zoom + ": " + x + "," + y;
            mapT.localScale = new Vector3(scale, scale, 1);

            GoogleMap map = mapT.GetComponent<GoogleMap>();
            maps[x].Add(y, map);

            map.zoom = zoom;
            mapT.parent = parent;

            return map;
        }

        /// <summary>
        /// Destroys every tile object and empties the grid. The TileList itself stays in
        /// MapManager.maps for reuse.
        /// </summary>
        public void Clear()
        {
            foreach (var maptable in maps.Values)
                foreach (GoogleMap map in maptable.Values)
                    Destroy(map.gameObject);
            maps.Clear();
        }
    }
}
