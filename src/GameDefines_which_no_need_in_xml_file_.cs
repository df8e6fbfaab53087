/*
 * Holds project-wide constants: download locations under the app's persistent data folder, server
 * connection settings, version strings and resource file names.
 */
using UnityEngine;

// Project use
public class ProjectDefine
{
	public static readonly string ResDownloadURL = "file:///" + Application.persistentDataPath + "/";
	public static readonly string ResDownloadFile = Application.persistentDataPath + "/";


	public const int TIME_ZONE_INTERVAL = 0 ; // 世界时间与东八区时间间隔

	public const int GAME_SERVER_PORT = 9865 ;
	public const int GAME_SERVER_HEARTBREAK_INTERVAL = 0 ; // 断线重连的时间依赖

	public const int GAME_SERVER_CONNECT_RETRY = 3 ;


	public const string NET_CHANNEL_SHORTCONN = "ShortConn" ; // 短连接通道名称

	public const string GAME_UDID = "88819" ;

    
}

// Game defines
public class GAME_DEFINES
{
	public static readonly string GAME_VERSION = "Ver 0.9.5.10" ;
	public static readonly int RES_VERSION = 404 ;
	
	
	public const int FRAME_CC = 60 ;
	
	public const string BUNDLE_FILE = "BundleVer.txt" ;
	public const string VER_FILE = "version.txt" ;
	public const string LIST_FILE = "_res.lst" ;
   
}
