using UnityEngine;

public class FramePrefabSc : MonoBehaviour
{
    public UserData.SaveRoomData RoomData;

    public UISprite RoomImage;
    public MySpaceTileSc[] Tiles = new MySpaceTileSc[84];   // floor and wall tiles (RoomData.Items)
    public UISprite[] BG = new UISprite[4];                 // wallpaper of each lane (RoomData.RoomBG)

    public void SetFramePrefab(UserData.SaveRoomData _room)
    {
        RoomData = _room;
        RoomImage.spriteName = DataReader.Instance.GetRoomData(_room.ID).Image;

        for (int i = 0; i < _room.Items.Count; i++)
        {
            Tiles[i].FrameID = _room.ID;
            Tiles[i].TileNum = i;
            Tiles[i].MyParentObj = gameObject;
            Tiles[i].LaneNumber = i * BG.Length / Tiles.Length;    // 21 tiles a lane

            if (_room.Items[i].ItemID != 0)
                Tiles[i].InstallItem(_room.Items[i].ItemID);
        }

        for (int i = 0; i < _room.RoomBG.Count; i++)
        {
            if (_room.RoomBG[i].BGID != 0)
                InstallBG(_room.RoomBG[i].BGID, i);
        }
    }

    // Shows the wallpaper in that lane; the caller stores it with UserData.SetRoom.
    public void InstallBG(int itemID, int lane)
    {
        BG[lane].spriteName = DataReader.Instance.GetItemData(itemID).Image;
    }
}
