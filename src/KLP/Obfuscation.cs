using Thrift;
using Thrift.Protocol;
using Thrift.Transport;

namespace KLP
{
  public static class Obfuscation
  {
	/// <summary>
	/// buffer의 offset만큼 떨어진 곳부터 size만큼 바이트 스왑 합니다.
	/// @pre offset + size <= buffer length
	/// @param buffer
	/// @param size
	///            대상 버퍼의 크기
	/// @param offset
	///            시작 위치 (배열의 표시는 0부터 시작하므로 0이면 첫자리부터를 의미)
	/// @param key
	///            암호 키이자 비트 이동 위치
	/// @post
	/// Obfuscate 된 buffer
	/// </summary>
	public static void Obfuscate(byte[] buffer, int size, int offset, int key) 
	{
		// When the range overruns, returns silently and leaves the buffer unchanged.
		if( size + offset > buffer.Length )
			return;

		int turnKey = key % 8;

		for (int i = 0; i < size; ++i) 
		{
			int idx = i + offset;
			buffer[idx] = (byte) ~(buffer[idx] & 0xFF);
			/* 비트를 이동시킨다. */
			buffer[idx] = rotateBits(buffer[idx], key);
		}
	}

	public static void Deobfuscate(byte[] buffer, int size, int offset, int key) {
		if (size + offset > buffer.Length)
			return;
		
		int turnKey = key % 3;
		
		for (int i = 0; i < size; ++i) {
			int idx = i + offset;
			buffer[idx] = (byte) ~(buffer[idx] & 0xFF);
			buffer[idx] = rotateBits(buffer[idx], 8 - key);
		}
	}

	public static bool IsExceptedObfuscation( short category, short type)
	{
		bool isExcepted1 = (category == 2 && type == 1);
		bool isExcepted2 = (category == 1 && type == 1);
		bool isExcepted3 = (category == 2 && type == 15);

		return isExcepted1? true:(isExcepted2? true: isExcepted3);

	}

  /**
   * <pre>
   * b를 오른쪽으로 n만큼 비트 이동 시킨다. 
   * 비트이동이 오른쪽 끝을 넘어가는 경우 밀려난 비트들은 다시 왼쪽 끝으로 붙어서 이동된다.
   * </pre>
   * 
   * @param b
   *            비트이동 시키고자 하는 바이트 버퍼
   * @param n
   *            비트 이동 값
   * @return 비트 이동된 바이트
   */
  public static byte rotateBits(byte b, int n) 
  {
  	// For n = 0 the shift by 8 falls outside the byte, so b comes back as it was. Example: 0x01
  	// rotated by 3 gives 0x20.
  	n %= 8;
  	
  	int left = (b >> n);
  	int right = (b << (8-n));
  	
  	return (byte)(left|right);
  }
	
  }

}
