// 再生中のサウンドのハンドル(再生時に受け取り先として渡す)
public class CSsSnd
{
}
