/*
 * Shows a selected message in the form's preview area, from either a MAPI message list or an mbox
 * list, with one method for each format. Each method fills the header text boxes from a header
 * object indexed by the item's no. It then saves attachments into tempPath and lists them with
 * icons in listAttachments_ribbon. Finally it writes the body to a file in tempPath and points
 * browser_ribbon at it. Both methods call IsInFolder before writing an attachment, so a file is
 * written only when its path resolves directly inside tempPath, and RtfToText turns RTF text into
 * plain text through a RichTextBox.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using LumiSoft.Net.Mime;
using Aspose.Email.Mapi;

namespace ObriDex
{
	public partial class ObriDex  : Form
	{
		/// <summary>
		/// item.no indexes both selectedMessageHeaderList and currentSourceFolder.MessageList, so
		/// the two lists must stay in the same order. Any failure in the outer try, such as an
		/// index out of range, is swallowed and leaves the form as far as it got.
		/// </summary>
		void ShowMapiMessage(clsMessageHeader item)
		{
			if( item != null ){
			int i;
			
			try{
				i = item.no;
				
				clsMessageHeader curItem = selectedMessageHeaderList[ i ];
				
				MapiMessage msg = currentSourceFolder.MessageList[i];
				{
					fromTextBox.Text = curItem.szFrom;
					subjectTextBox.Text = curItem.szSubject;
					dateTextBox.Text = curItem.szDate;
					
					toTextBox.Text = curItem.szTO;
					ccTextBox.Text = curItem.szCC;
					listAttachments_ribbon.Items.Clear();

					//Write HTML Text
					string filename = "";
					try{
						listAttachments_ribbon.Items.Clear();
						
						//Temp path \ attach
						for ( int index = 0 ; index < msg.Attachments.Count; index++){
							// Attachments without a FileName are skipped entirely: they are
							// neither saved nor listed.
							if(msg.Attachments[index].FileName!=null){
								//メール添付名
								string att_filename = msg.Attachments[ index ].FileName;
								// A fixed substring is stripped from the name, which is then
								// joined to tempPath by plain concatenation with no separator
								// added.
								att_filename = att_filename.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6096), "");
								string temp_FullPathATTName = tempPath + att_filename;
								
								//添付ファイル保存
								try{
									// The attachment is written only when it has data and the
									// joined path resolves directly inside tempPath. A write
									// failure is ignored, and the name is still listed below.
									if(msg.Attachments[ index ].BinaryData!=null && IsInFolder(tempPath, temp_FullPathATTName)){
										byteArrayToFile(temp_FullPathATTName, msg.Attachments[ index ].BinaryData);
									}
								}catch(Exception){
									//略 Abaikan
								}
								
								//添付ファイルのアイコン作成
								try{
									// The icon is requested for the temp path whether or not the
									// file was written.
									listAttachments_ribbon.Items.Add(att_filename, iconListManager.AddFileIcon( temp_FullPathATTName ));

								}catch(Exception){
								//略 Abaikan
								}
							}							
						}
						
						// The body is chosen in this order: HTML, then plain Body, then the
						// compressed RTF decompressed with Lzfu. The RTF case is written under the
						// same file name as the HTML branch.
						if(msg.BodyHtml!=null){
				            filename = tempPath + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(26142);
				            if ( File.Exists(filename) ){
				            	File.Delete(filename);
				            }
							using (StreamWriter m_streamWriter = new StreamWriter(filename, false, Encoding.UTF8)) {
								m_streamWriter.Write(msg.BodyHtml);
								m_streamWriter.Close();
							}
						}
						else if(msg.Body!=null){
							filename = tempPath + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(26164);
				            if ( File.Exists(filename) ){
				            	File.Delete(filename);
				            }
							using (StreamWriter m_streamWriter = new StreamWriter(filename, false, Encoding.UTF8)) {
								m_streamWriter.Write(msg.Body);
								m_streamWriter.Close();
							}
						}
						else{
							filename = tempPath + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(26142);
				            if ( File.Exists(filename) ){
				            	File.Delete(filename);
				            }
							using (StreamWriter m_streamWriter = new StreamWriter(filename, false, Encoding.UTF8)) {
								Lzfu lzfu = new Lzfu();
								m_streamWriter.Write(lzfu.Decompress(msg.BodyRtfCompressed));
								m_streamWriter.Close();
							}
						}
						
						//Navigate HTML File
						if(filename!="" && File.Exists(filename)){
		                	// The browser navigates only when a body file exists; a failed
		                	// write clears the page in the catch below.
		                	browser_ribbon.Url = new Uri(filename);
						}

					}catch( Exception){
						// Any failure while saving attachments or writing the body blanks the
						// browser page, while the header fields stay filled.
						browser_ribbon.Navigate("about:blank");
					}
				}
			}catch{ }
			}
		}
	
		/// <summary>
		/// Compares the directory of the resolved path with the folder, ignoring case, and requires
		/// a non-empty file name. Appending "x" makes GetDirectoryName return the folder itself
		/// when the folder ends with a separator. With folder C:\tmp\ and path C:\tmp\a.pdf, both
		/// sides give C:\tmp, so the result is true. C:\tmp\..\b.txt resolves to C:\b.txt, whose
		/// directory C:\ differs, so the result is false. A null folder is treated as empty.
		/// </summary>
		static bool IsInFolder(string folder, string path){
			string baseDir = Path.GetDirectoryName(Path.GetFullPath((folder ?? "") + "x"));
			string targetDir = Path.GetDirectoryName(Path.GetFullPath(path));
			return string.Equals(baseDir, targetDir, StringComparison.OrdinalIgnoreCase)
				&& !string.IsNullOrEmpty(Path.GetFileName(Path.GetFullPath(path)));
		}
	
		
		
		
		/// <summary>
		/// Follows the same steps as the MAPI method, but takes the header and message from
		/// currentSourceFolder's MBOX lists, both indexed by item.no.
		/// </summary>
		void ShowMboxMessage(clsMessageHeader item)
		{
			if( item != null ){
				
				try{
					int i = item.no;
					
					clsMessageHeader curItem = currentSourceFolder.MBOXMessageHeaderList[ i ];
					
					Mime msg = currentSourceFolder.MBOXMessageList[i];
					{
						fromTextBox.Text = curItem.szFrom;
						subjectTextBox.Text = curItem.szSubject;
						dateTextBox.Text = curItem.szDate;
						
						toTextBox.Text = curItem.szTO;
						ccTextBox.Text = curItem.szCC;
						listAttachments_ribbon.Items.Clear();
						int icount;
						int isize;
	
						//Write HTML Text
						string filename = "";
						
						try{
							listAttachments_ribbon.Items.Clear();
							//Temp path \ attach
							isize = msg.Attachments.Length;
							for ( icount = 0; icount < isize; icount++){
								if(msg.Attachments[ icount ].ContentDisposition_FileName != null || msg.Attachments[ icount ].ContentType_Name!=null ){
									//メール添付名
									string att_filename = "";
									// The name comes from ContentDisposition_FileName and falls
									// back to ContentType_Name when that is missing or empty.
									if(msg.Attachments[ icount ].ContentDisposition_FileName != null){
										att_filename = msg.Attachments[ icount ].ContentDisposition_FileName;
									}
									if(att_filename=="" && msg.Attachments[ icount ].ContentType_Name != null ){
										att_filename = msg.Attachments[ icount ].ContentType_Name;
									}
									att_filename = att_filename.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6096), "");
									string temp_FullPathATTName = tempPath + att_filename;

									
									//添付ファイル保存
									try{
										if(msg.Attachments[ icount ].Data!=null && IsInFolder(tempPath, temp_FullPathATTName)){
											byteArrayToFile(temp_FullPathATTName,msg.Attachments[ icount ].Data);
										}
									}catch(Exception){
										//略 Abaikan
										try{
											// DataEncoded is tried only when reading or writing
											// Data throws, not when Data is null.
											if(msg.Attachments[ icount ].DataEncoded!=null && IsInFolder(tempPath, temp_FullPathATTName)){
												byteArrayToFile(temp_FullPathATTName, msg.Attachments[ icount ].DataEncoded);
											}
										}catch(Exception){
											//略 Abaikan
										}
									}
									
									//添付ファイルのアイコン作成
									try{
										listAttachments_ribbon.Items.Add(att_filename, iconListManager.AddFileIcon( temp_FullPathATTName));

									}catch(Exception){
									//略 Abaikan
									}
								}							
							}
							
							if(msg.BodyHtml!=null){
					            filename = tempPath + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(26142);
					            if ( File.Exists(filename) ){
					            	File.Delete(filename);
					            }
								using (StreamWriter m_streamWriter = new StreamWriter(filename, false, Encoding.UTF8)) {
									m_streamWriter.Write(msg.BodyHtml);
									m_streamWriter.Close();
								}
							}
							else if(msg.BodyText!=null){
					            filename = tempPath + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(26164);
					            if ( File.Exists(filename) ){
					            	File.Delete(filename);
					            }
								using (StreamWriter m_streamWriter = new StreamWriter(filename, false, Encoding.UTF8)) {
									m_streamWriter.Write(msg.BodyText);
									m_streamWriter.Close();
								}
							}
							else{
								// With no HTML or text body, each MIME entity that has data is
								// passed to byteArrayToFile with this same path. With no entities
								// at all, an empty UTF-8 file is written so the browser still has
								// a page to show.
								filename = tempPath + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(26164);
					            if ( File.Exists(filename) ){
					            	File.Delete(filename);
					            }
					            
					            int imsize;
								imsize = msg.MimeEntities.Length;
								if(imsize>0){
									for(int i2=0;i2<imsize;i2++){
										MimeEntity entity = msg.MimeEntities[ i2 ];
										if(entity.Data!=null){
											byteArrayToFile(filename , entity.Data);
										}
									}
								}else{
									using (StreamWriter m_streamWriter = new StreamWriter(filename, false, Encoding.UTF8)) {
										m_streamWriter.Write("");
										m_streamWriter.Close();
									}
								}
							}
							
							//Navigate HTML File
							if(filename!="" && File.Exists(filename)){
			                	browser_ribbon.Url = new Uri(filename);
							}
	
						}catch( Exception){
							browser_ribbon.Navigate("about:blank");
						}
					}
				}catch{ }
			}
		}
		/// <summary>
		/// Sets the RichTextBox's Rtf to the input and reads its Text back as plain text. The
		/// control is disposed by the using block, and any parsing failure is not caught here, so
		/// it reaches the caller.
		/// </summary>
		string RtfToText(string rtfTextOrRtfFile){
			
    		string szResult = "";
    		using (RichTextBox richTextBox = new RichTextBox {
    		    Rtf = rtfTextOrRtfFile
    		}) {
    		    szResult = richTextBox.Text;
    		}
    		return szResult;
		}

	}

	
}
