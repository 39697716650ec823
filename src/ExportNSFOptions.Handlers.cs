/*
 * Turns parsed MIME mail into Aspose MAPI messages and runs the export options form's events.
 * AddMail parses an EML file, builds a MapiMessage, fills sender, recipients, subject and dates
 * through GetMessageHeader, then adds attachments and a body and hands the message to
 * currentFolderInfo. The option handlers and OnFormatSelectedIndexChanged all write the shared
 * outputformat field, and the split-size box feeds splitSizeBytes. OnFormLoad calls ApplyLicense,
 * which must run DecryptString before DecompressString, because decryption yields the Base64 text
 * that decompression reads. Most steps swallow exceptions, so a failure leaves a field unset
 * instead of stopping the export.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LumiSoft.Net.Mime;

namespace ObriDex
{

	public partial class ExportNSFOptions : System.Windows.Forms.Form
	{
		/// <summary>
		/// StreamReader with default settings decodes as UTF-8 unless a byte order mark names
		/// another encoding. AddMail uses the result as an RTF body when no HTML or text body
		/// exists.
		/// </summary>
		static string ReadBytesAsString(byte[] bytes)
		{
			using (System.IO.MemoryStream stream = new System.IO.MemoryStream(bytes))
			{
				using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
				{
					return reader.ReadToEnd();
				}
			}
		}

		/// <summary>
		/// Entities are visited in order, so sender and subject from a later entity overwrite
		/// earlier ones, while Cc, Bcc and To addresses pile up as recipients; an address repeated
		/// in two entities is added twice. The mailbox objects inside parsedMime are changed in
		/// place by the cleanup below.
		/// </summary>
		public void GetMessageHeader(Mime parsedMime, Aspose.Email.Mapi.MapiMessage msg)
		{

			MimeEntity[] entities;
			entities = parsedMime.MimeEntities;
			// A null entity array skips the whole method, dates included.
			if (entities is object)
			{
				int entityCount, i;
				entityCount = entities.Length;
				for (i = 0; i <= entityCount - 1; i++)
				{
					if (entities[i].From is object)
					{
						try
						{
							var addresses = entities[i].From;
							// Each address is cast to MailboxAddress; any other address kind
							// throws, and the inner catch skips just that address and keeps the
							// rest.
							for (int index = 0, last = addresses.Count - 1; index <= last; index++)
							{
								if (addresses[index] is object)
								{
									try
									{
										MailboxAddress mailbox = (MailboxAddress)addresses[index];
										if (mailbox is object)
										{
											// Three fixed substrings are stripped from the display
											// name before trimming. A null display name makes
											// Replace throw, so that address is skipped.
											mailbox.DisplayName = mailbox.DisplayName.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5908), "");
											mailbox.DisplayName = mailbox.DisplayName.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040), "");
											mailbox.DisplayName = mailbox.DisplayName.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5952), "");
											mailbox.DisplayName = mailbox.DisplayName.Trim();

											// The two fallbacks fill each empty field from the
											// other: name "" with address "a@b" ends as "a@b" for
											// both. If both are empty, both stay empty.
											if (mailbox.DisplayName == "")
											{
												mailbox.DisplayName = mailbox.EmailAddress;
											}
											if (mailbox.EmailAddress == "")
											{
												mailbox.EmailAddress = mailbox.DisplayName;
											}
											// Every From address overwrites these three fields, so
											// with several senders the last one processed wins.
											msg.SenderName = mailbox.DisplayName;
											msg.SenderEmailAddress = mailbox.EmailAddress;
											msg.SentRepresentingName = mailbox.DisplayName;
										}
									}
									catch (Exception e)
									{
									}
								}
							}
						}
						catch (Exception e)
						{
						}
					}

					// Cc addresses get the same cleanup and fallbacks, then each is added as a
					// MAPI_CC recipient.
					if (entities[i].Cc is object)
					{
						try
						{
							var addresses = entities[i].Cc;
							for (int index = 0, last = addresses.Count - 1; index <= last; index++)
							{
								if (addresses[index] is object)
								{
									try
									{
										MailboxAddress mailbox = (MailboxAddress)addresses[index];
										if (mailbox is object)
										{
											mailbox.DisplayName = mailbox.DisplayName.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5908), "");
											mailbox.DisplayName = mailbox.DisplayName.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040), "");
											mailbox.DisplayName = mailbox.DisplayName.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5952), "");
											mailbox.DisplayName = mailbox.DisplayName.Trim();

											if (mailbox.DisplayName == "")
											{
												mailbox.DisplayName = mailbox.EmailAddress;
											}
											if (mailbox.EmailAddress == "")
											{
												mailbox.EmailAddress = mailbox.DisplayName;
											}

											msg.Recipients.Add(mailbox.EmailAddress, mailbox.DisplayName, Aspose.Email.Mapi.MapiRecipientType.MAPI_CC);
										}
									}
									catch (Exception e)
									{
									}
								}
							}
						}
						catch (Exception e)
						{
						}
					}

					// Bcc addresses follow the same steps and are added as MAPI_BCC recipients.
					if (entities[i].Bcc is object)
					{
						try
						{
							var addresses = entities[i].Bcc;
							for (int index = 0, last = addresses.Count - 1; index <= last; index++)
							{
								if (addresses[index] is object)
								{
									try
									{
										MailboxAddress mailbox = (MailboxAddress)addresses[index];
										if (mailbox is object)
										{
											mailbox.DisplayName = mailbox.DisplayName.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5908), "");
											mailbox.DisplayName = mailbox.DisplayName.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040), "");
											mailbox.DisplayName = mailbox.DisplayName.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5952), "");
											mailbox.DisplayName = mailbox.DisplayName.Trim();

											if (mailbox.DisplayName == "")
											{
												mailbox.DisplayName = mailbox.EmailAddress;
											}
											if (mailbox.EmailAddress == "")
											{
												mailbox.EmailAddress = mailbox.DisplayName;
											}
											msg.Recipients.Add(mailbox.EmailAddress, mailbox.DisplayName, Aspose.Email.Mapi.MapiRecipientType.MAPI_BCC);
										}
									}
									catch (Exception e)
									{
									}
								}
							}
						}
						catch (Exception e)
						{
						}
					}

					// To addresses follow the same steps and are added as MAPI_TO recipients,
					// after the Cc and Bcc ones of the same entity.
					if (entities[i].To is object)
					{
						try
						{
							var addresses = entities[i].To;
							for (int index = 0, last = addresses.Count - 1; index <= last; index++)
							{
								if (addresses[index] is object)
								{
									try
									{
										MailboxAddress mailbox = (MailboxAddress)addresses[index];
										if (mailbox is object)
										{
											mailbox.DisplayName = mailbox.DisplayName.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5908), "");
											mailbox.DisplayName = mailbox.DisplayName.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040), "");
											mailbox.DisplayName = mailbox.DisplayName.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5952), "");
											mailbox.DisplayName = mailbox.DisplayName.Trim();

											if (mailbox.DisplayName == "")
											{
												mailbox.DisplayName = mailbox.EmailAddress;
											}
											if (mailbox.EmailAddress == "")
											{
												mailbox.EmailAddress = mailbox.DisplayName;
											}
											msg.Recipients.Add(mailbox.EmailAddress, mailbox.DisplayName, Aspose.Email.Mapi.MapiRecipientType.MAPI_TO);
										}
									}
									catch (Exception e)
									{
									}
								}
							}
						}
						catch (Exception e)
						{
						}
					}

					// Any entity with a subject replaces the one set before, so the last entity
					// carrying a subject decides it.
					if (entities[i].Subject is object)
					{
						msg.Subject = entities[i].Subject;
					}
				}

				// Both times come from the main entity only. A null main entity throws out of this
				// method; AddMail catches that and then skips setting the read flag.
				msg.DeliveryTime = parsedMime.MainEntity.Date;
				msg.ClientSubmitTime = parsedMime.MainEntity.Date;
			}
		}

		/// <summary>
		/// Does nothing when no folder is current. Mime.Parse is outside any try, so an unreadable
		/// or malformed file throws to the caller before a message is built.
		/// </summary>
		public void AddMail(string emlPath)
		{
			if (currentFolderInfo is object)
			{
				Mime parsedMime = Mime.Parse(emlPath);

				MimeEntity[] entities;
				entities = parsedMime.MimeEntities;

				Aspose.Email.Mapi.MapiMessage msg = new Aspose.Email.Mapi.MapiMessage();

				if (entities is object)
				{
					try
					{
						// The read flag is set only if header copying finished without throwing.
						GetMessageHeader(parsedMime, msg);

						msg.SetMessageFlags(Aspose.Email.Mapi.MapiMessageFlags.MSGFLAG_READ);
					}
					catch
					{

					}

					int attachmentCount, i;
					attachmentCount = parsedMime.Attachments.Length;
					// Attachments with no disposition file name are skipped. Decoded Data is tried
					// first, and the raw DataEncoded is used only when that add throws.
					for (i = 0; i <= attachmentCount - 1; i++)
					{
						if (parsedMime.Attachments[i].ContentDisposition_FileName is object)
						{
							try
							{
								msg.Attachments.Add(parsedMime.Attachments[i].ContentDisposition_FileName, parsedMime.Attachments[i].Data);
							}
							catch
							{
								try
								{
									msg.Attachments.Add(parsedMime.Attachments[i].ContentDisposition_FileName, parsedMime.Attachments[i].DataEncoded);
								}
								catch
								{

								}
							}
						}
					}

					try
					{
						// The body is chosen in priority order: HTML, then text (RTF when it
						// contains a fixed substring, otherwise plain), then raw entity data read
						// as RTF.
						if (parsedMime.BodyHtml is object)
						{
							msg.SetBodyContent(parsedMime.BodyHtml, Aspose.Email.Mapi.BodyContentType.Html);
						}
						else if (parsedMime.BodyText is object)
						{
							if (parsedMime.BodyText.Contains(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7740)))
							{
								msg.SetBodyContent(parsedMime.BodyText, Aspose.Email.Mapi.BodyContentType.Rtf);
							}
							else
							{
								msg.SetBodyContent(parsedMime.BodyText, Aspose.Email.Mapi.BodyContentType.PlainText);
							}
						}
						else
						{
							int entityCount = parsedMime.MimeEntities.Length;
							if (entityCount > 0)
							{
								// Each entity with data overwrites the body set by the one before,
								// so the last entity that has data ends up as the body.
								for (int inx = 0; inx < entityCount; inx++)
								{
									MimeEntity entity = parsedMime.MimeEntities[inx];
									if (entity.Data is object)
									{
										msg.SetBodyContent(ReadBytesAsString(entity.Data), Aspose.Email.Mapi.BodyContentType.Rtf);
									}
								}

							}

						}
					}
					catch
					{

					}

				}

				// The message is added even when header, attachment or body steps failed. When the
				// entity array is null, it is added with no header fields or body.
				currentFolderInfo.AddMessage(msg);

			}
		}

		/// <summary>
		/// Pattern and replacement are fixed strings; every match is replaced. A null input makes
		/// Regex.Replace throw ArgumentNullException.
		/// </summary>
		public string RemoveSpecialCharacters(string str)
		{
			return System.Text.RegularExpressions.Regex.Replace(str, qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7770), qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5964), System.Text.RegularExpressions.RegexOptions.Compiled);
		}

		/// <summary>
		/// Invalid Base64 throws FormatException. ASCIIEncoding.UTF8 is the inherited
		/// Encoding.UTF8, so the bytes are read as UTF-8, not ASCII.
		/// </summary>
		string DecodeBase64(string base64)
		{
			byte[] encodedDataAsBytes = System.Convert.FromBase64String(base64);
			return System.Text.ASCIIEncoding.UTF8.GetString(encodedDataAsBytes);
		}

		/// <summary>
		/// Null gives a fixed string. A non-array value fails the cast and the catch returns "".
		/// One item uses its ToString; with two or more, each is appended with a separator and the
		/// final character is cut off. Three fixed substrings are then removed from any non-empty
		/// result.
		/// </summary>
		static string JoinValues(object values)
		{
			string joined;
			joined = "";
			if (values is null)
			{
				return qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7804);
			}

			try
			{
				values.GetType();

				object[] items = (object[])values;
				if (items.Count() != 0)
				{
					if (items.Count() == 1)
					{
						joined = items[0].ToString();
					}
					else
					{
						// This foreach casts every item to string, so a non-string element throws
						// here and the catch stops the join.
						foreach (string value in items)
							joined = joined + value + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3050);
						if (joined.Length > 0)
						{
							joined = joined.Substring(0, joined.Length - 1);
						}
					}
				}

				if (!string.IsNullOrEmpty(joined))
				{
					joined = joined.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7454), "");
					joined = joined.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7816), "");
					joined = joined.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7826), "");
				}
			}
			catch
			{

			}

			return joined;
		}

		/// <summary>
		/// Depth-first search that returns the first node, parent before children, whose stripped
		/// path equals path exactly; the comparison is ordinal and case-sensitive. Returns null
		/// when nothing matches or nodes is empty.
		/// </summary>
		public TreeNode GetNodeFromPath(TreeNodeCollection nodes, string path)
		{
			TreeNode tNode = default;
			TreeNode rparentnode;
			rparentnode = ParentNode;
			foreach (TreeNode tn in nodes)
			{
				string fullp;
				fullp = tn.FullPath;
				// Paths are compared relative to ParentNode: the parent's full path, together with
				// the separator after it, is stripped before matching. The separators and colons
				// left are removed as the caller removes them from its key, so "Mail\Inbox"
				// compares as "MailInbox". ParentNode must be non-null.
				fullp = fullp.Replace(rparentnode.FullPath + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040), "");
				fullp = fullp.Replace(rparentnode.FullPath, "");
				fullp = fullp.Replace("\\", "").Replace(":", "").Replace("/", "");
				if (fullp == path)
				{
					return tn;
				}
				// Children are searched before the next sibling. tNode is only checked for
				// non-null, so a miss in a subtree lets the loop go on.
				if (tn.Nodes.Count > 0)
				{
					tNode = GetNodeFromPath(tn.Nodes, path);
				}
				if (tNode is object)
				{
					return (TreeNode)tNode;
				}
			}
			return null;
		}

		/// <summary>
		/// Empty text passes, and so does zero. Negative numbers show one message, while text that
		/// Convert.ToInt32 rejects, by FormatException or OverflowException, shows another. Both
		/// reset the box to a fixed value and put the focus back on it.
		/// </summary>
		private void OnSplitSizeChanged(object sender, EventArgs e)
		{
			try
			{
				if (txtSplitSize.Text != "" && Convert.ToInt32(txtSplitSize.Text) < 0)
				{
					MessageBox.Show(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7834), qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7894));
					txtSplitSize.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7920);
					txtSplitSize.Focus();
				}
			}
			catch
			{
				MessageBox.Show(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7926), qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7894));
				txtSplitSize.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7920);
				txtSplitSize.Focus();
			}
		}

		/// <summary>
		/// On OK, destinationFolder takes the selected path even when it is empty, but the text box
		/// changes only for a non-empty path.
		/// </summary>
		private void OnBrowseClick(object sender, EventArgs e)
		{
			DialogResult result;
			result = folderBrowserDialog.ShowDialog();
			if (result == DialogResult.OK)
			{
				destinationFolder = folderBrowserDialog.SelectedPath;
				if (destinationFolder != "")
				{
					txtDestinationFolder.Text = destinationFolder;
				}
			}
		}

		/// <summary>
		/// The option handlers and the format drop-down both write outputformat, so whichever event
		/// ran last sets the value the export reads.
		/// </summary>
		private void OnPstOptionChanged(object sender, EventArgs e)
		{
			outputformat = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(1990);
		}

		private void OnLogOptionChanged(object sender, EventArgs e)
		{
			outputformat = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2186);
		}

		private void OnMsgOptionChanged(object sender, EventArgs e)
		{
			outputformat = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3056);
		}

		private void OnTextOptionChanged(object sender, EventArgs e)
		{
			outputformat = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3138);
		}

		private void OnCancelClick(object sender, EventArgs e)
		{
			// Answering No leaves the flag and the form as they were.
			DialogResult result = MessageBox.Show(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7982), qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(8030), MessageBoxButtons.YesNo);
			if ((result == System.Windows.Forms.DialogResult.Yes))
			{
				// Sets the cancel flag before the form closes. A running export stops before its
				// next item and then closes the form itself (see OnFormClosing).
				stopRequested = 1;

				Close();
			}
		}

		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// While an export runs (the button reads 13568) the close is held back and the
				// worker is asked to stop before its next item; once stopped it restores the
				// button text and closes the form. A null thread throws here and the catch
				// absorbs it.
				if (exportThread.IsAlive && btnStart.Text == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(13568))
				{
					stopRequested = 1;
					e.Cancel = true;
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// Expects Base64 of a four-byte length, read with BitConverter in machine byte order, then
		/// gzip data. For example, leading bytes 0A 00 00 00 on a little-endian machine size the
		/// buffer to 10 bytes. The stream is rewound to 0 because Write left the position at its
		/// end, where GZipStream would read nothing. The bytes decoded as UTF-8 are the whole
		/// buffer as sized by the header, whatever count Read returns.
		/// </summary>
		internal static string DecompressString(string e)
		{
			byte[] compressedDataAsBytes = System.Convert.FromBase64String(e);
			using (System.IO.MemoryStream stm = new System.IO.MemoryStream())
			{
				int size;
				size = System.BitConverter.ToInt32(compressedDataAsBytes, 0);
				stm.Write(compressedDataAsBytes, 4, compressedDataAsBytes.Length - 4);
				byte[] buffer = new byte[size];
				stm.Position = 0;
				using (System.IO.Compression.GZipStream zip = new System.IO.Compression.GZipStream(stm, System.IO.Compression.CompressionMode.Decompress))
				{
					zip.Read(buffer, 0, buffer.Length);
					return System.Text.ASCIIEncoding.UTF8.GetString(buffer);
				}
			}
		}

		/// <summary>
		/// The license is applied before the default destination type is selected by its display
		/// text. FindString returns -1 when that text is missing, which
		/// OnFormatSelectedIndexChanged ignores.
		/// </summary>
		private void OnFormLoad(object sender, EventArgs e)
		{
			ApplyLicense();
			selectDestinationType.SelectedIndex = selectDestinationType.FindString(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(456));
			lblStatus.Text = lblStatus.Text + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5964) + SoftwareAs + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(8058);
		}

		/// <summary>
		/// PBKDF2 through Rfc2898DeriveBytes turns the passphrase and salt into 32 key bytes,
		/// giving AES-256, and the next 16 bytes become the IV. Aes.Create defaults to CBC with
		/// PKCS7 padding. One fixed substring in the input is replaced before Base64 decoding.
		/// </summary>
		internal static string DecryptString(string e)
		{
			string defaultKey = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(8078);

			e = e.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5964), qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(8134));

			byte[] cipherBytes = System.Convert.FromBase64String(e);

			using (System.Security.Cryptography.Aes encryptor = System.Security.Cryptography.Aes.Create())
			{
				System.Security.Cryptography.Rfc2898DeriveBytes pdb = new System.Security.Cryptography.Rfc2898DeriveBytes(defaultKey, System.Text.Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
				encryptor.Key = pdb.GetBytes(32);
				encryptor.IV = pdb.GetBytes(16);
				using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
				{
					using (System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, encryptor.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write))
					{
						cs.Write(cipherBytes, 0, cipherBytes.Length);
						// Closing the CryptoStream writes the final block and removes the padding;
						// ms.ToArray still works on a closed MemoryStream.
						cs.Close();
					}
					// The plaintext is read as UTF-16 (Encoding.Unicode), unlike the UTF-8 used by
					// DecompressString.
					e = System.Text.Encoding.Unicode.GetString(ms.ToArray());
				}
			}

			return e;
		}

		/// <summary>
		/// Both catch blocks are empty, so any decrypt, decompress or SetLicense failure is never
		/// reported and no license is set.
		/// </summary>
		private void ApplyLicense()
		{
			try
			{
				try
				{
					string lpath;
					lpath = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(8140);

					System.IO.FileInfo f = new System.IO.FileInfo(Application.StartupPath + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(13520));
					string bx;
					bx = f.LastWriteTimeUtc.Year.ToString() + f.LastWriteTimeUtc.Month.ToString() + f.LastWriteTimeUtc.Day.ToString() + f.LastWriteTimeUtc.Hour.ToString() + f.LastWriteTimeUtc.Minute.ToString() + f.LastWriteTimeUtc.Second.ToString();
					bx = bx.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2034), "");
					bx = bx.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5964), "");
					bx = bx.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066), "");

					Aspose.Email.License license = new Aspose.Email.License();
					lpath = DecryptString(lpath);

					string nx;
					nx = DecompressString(lpath);

					// The decompressed text goes back to UTF-8 bytes so Aspose can read the
					// license from a stream.
					System.IO.Stream mysteam = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(nx));
					mysteam.Seek(0, System.IO.SeekOrigin.Begin);
					license.SetLicense(mysteam);
					mysteam.Close();
				}
				catch
				{
				}
			}
			catch (Exception ex)
			{
			}
		}

		private void OnVCardOptionChanged(object sender, EventArgs e)
		{
			outputformat = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5924);
		}

		private void OnHtmlOptionChanged(object sender, EventArgs e)
		{
			outputformat = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6072);
		}

		private void OnEmlxOptionChanged(object sender, EventArgs e)
		{
			outputformat = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7714);
		}

		/// <summary>
		/// Index -1 (no selection) changes nothing. Each known display text maps to one
		/// outputformat value, and unknown text falls back to the same values as the first option.
		/// The split-size box and checkbox show only for that first option and the fallback.
		/// </summary>
		private void OnFormatSelectedIndexChanged(object sender, EventArgs e)
		{
			if (selectDestinationType.SelectedIndex == -1)
			{
				return;
			}
			if (selectDestinationType.Text == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(456))
			{
				outputformat = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(1990);
				txtSplitSize.Visible = true;
				chkSplit.Visible = true;
			}
			else if (selectDestinationType.Text == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(482))
			{
				outputformat = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2186);
				txtSplitSize.Visible = false;
				chkSplit.Visible = false;
			}
			else if (selectDestinationType.Text == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(510))
			{
				outputformat = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(1310);
				txtSplitSize.Visible = false;
				chkSplit.Visible = false;
			}
			else if (selectDestinationType.Text == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(562))
			{
				outputformat = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(13558);
				txtSplitSize.Visible = false;
				chkSplit.Visible = false;
			}
			else if (selectDestinationType.Text == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(590))
			{
				outputformat = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7714);
				txtSplitSize.Visible = false;
				chkSplit.Visible = false;
			}
			else if (selectDestinationType.Text == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(618))
			{
				outputformat = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5924);
				txtSplitSize.Visible = false;
				chkSplit.Visible = false;
			}
			else if (selectDestinationType.Text == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(648))
			{
				outputformat = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3138);
				txtSplitSize.Visible = false;
				chkSplit.Visible = false;
			}
			else
			{
				outputformat = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(1990);
				txtSplitSize.Visible = true;
				chkSplit.Visible = true;
			}
		}

		private void OnControlClick(object sender, EventArgs e)
		{

		}

		private void ComputeSplitSizeBytes()
		{
			// The box holds megabytes. For example, 100 gives 100 * 1024 * 1024 = 104857600 bytes.
			// The bytes are worked out as a long, so 2048 or more does not wrap; non-numeric text
			// throws.
			splitSizeBytes = Convert.ToInt32(txtSplitSize.Text) * 1024L * 1024;
		}
	}
}
