/*
 * Keeps a log of sign and seal operations in an XML file: a PSSHistory root with one Record-N
 * element per HistoryItem. Load walks the file, and for each Record- element LoadHistoryItem reads
 * the child elements into one item. SaveHistoryItem appends by loading the whole file, adding the
 * new item and rewriting every record through SaveHistoryItems. Errors are shown in a warning box,
 * not thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace PDFSnSBizRules
{
	public class History
	{
		/// <summary>
		/// On any failure (missing file, bad XML, an unparsable date) it shows a warning and
		/// returns an empty list. Items read before the error are discarded.
		/// </summary>
		public static List<HistoryItem> Load(String szHistoryFilePath)
		{
			List<HistoryItem> _historyItems = new List<HistoryItem>();
			XmlReader _xmlReader = null;
			
			try
			{
				XmlReaderSettings _settings = new XmlReaderSettings();
				_settings.IgnoreWhitespace = true;
				_xmlReader = XmlReader.Create(szHistoryFilePath, _settings);

				_historyItems.Clear();

				while(_xmlReader.Read())
				{
					if(_xmlReader.NodeType == XmlNodeType.Element)
					{
						// Only the prefix is matched, so the record number is ignored. Items come
						// back in file order.
						if(_xmlReader.LocalName.StartsWith("Record-"))
						{
							LoadHistoryItem(_xmlReader, _historyItems);
						}
					}
				}

				_xmlReader.Close();	
			}
			catch(Exception ex)
			{
				_historyItems.Clear();
				MessageBox.Show("Unable to load the history. Reason: " + ex.Message, "PDF Sign & Seal", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				if(_xmlReader != null)
					_xmlReader.Close();
			}

			return _historyItems;
		}

		/// <summary>
		/// Called with the reader on a Record start tag. It reads forward until a Result element,
		/// so it expects Result to be the last child of each record. Any element met before that is
		/// applied to this item.
		/// </summary>
		private static void LoadHistoryItem(XmlReader xmlReader, List<HistoryItem> _historyItems)
		{
			HistoryItem _historyItem = new HistoryItem();

			String dateTimeText = "";
			while(xmlReader.Read())
			{
				if(xmlReader.NodeType == XmlNodeType.Element)
				{
					if(xmlReader.LocalName == "Date")
					{
						dateTimeText = xmlReader.ReadString();
					}
					else if(xmlReader.LocalName == "Time")
					{
						dateTimeText = dateTimeText + " " + xmlReader.ReadString();	

						// Date must come before Time: the two are joined into text like
						// "yyyy/MM/dd HH:mm:ss", which DateTime.Parse reads with the current
						// culture.
						_historyItem.OperationTime = DateTime.Parse(dateTimeText);
					}
					else if(xmlReader.LocalName == "Signer")
					{
						_historyItem.SignerName = xmlReader.ReadString();
					}
					else if(xmlReader.LocalName == "FileName")
					{
						_historyItem.FileName = xmlReader.ReadString();
					}
					else if(xmlReader.LocalName == "Path")
					{
						_historyItem.FilePath = xmlReader.ReadString();
					}
					else if(xmlReader.LocalName == "Action")
					{
						// Any other text leaves Action at its default, Sign (0).
						String action = xmlReader.ReadString();
						if(action == "Sign")
						{
							_historyItem.Action = HistoryItem.PDFSnSAction.Sign;
						}
						else if(action == "Seal")
						{
							_historyItem.Action = HistoryItem.PDFSnSAction.Seal;
						}
						else if(action == "Sign and Seal")
						{
							_historyItem.Action = HistoryItem.PDFSnSAction.SignAndSeal;
						}
					}
					else if(xmlReader.LocalName == "Result")
					{
						String result = xmlReader.ReadString();
						// Anything other than the exact text "Successful" counts as Failure.
						if(result == "Successful")
						{
							_historyItem.Status = HistoryItem.PDFSnSActionStatus.Success;
						}	
						else
						{
							_historyItem.Status = HistoryItem.PDFSnSActionStatus.Failure;
						}

						// Leaves the reader after Result, so Load's loop carries on with the next
						// record.
						break;	// for Result element
					}
				}
			}
			
			_historyItems.Add(_historyItem);
		}

		/// <summary>
		/// Overwrites the whole file, written as indented XML in UTF-16 (Encoding.Unicode).
		/// Failures show a warning and are not rethrown.
		/// </summary>
		public static void SaveHistoryItems(List<HistoryItem> _historyItems, String szHistoryFilePath)
		{			
			try
			{
				XmlTextWriter _xmlWriter = new XmlTextWriter(szHistoryFilePath, System.Text.Encoding.Unicode);
				_xmlWriter.Formatting = Formatting.Indented;

				_xmlWriter.WriteStartDocument();
				_xmlWriter.WriteStartElement("PSSHistory");

				_saveHistoryItems(_xmlWriter, _historyItems);
						
				_xmlWriter.WriteEndElement();
				_xmlWriter.WriteEndDocument();
				_xmlWriter.Flush();
				_xmlWriter.Close();	
			}
			catch(Exception ex)
			{
				MessageBox.Show("Unable to load the history. Reason: " + ex.Message, "PDF Sign & Seal", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}				
		}

		/// <summary>
		/// Rewrites the entire file on every call. If an existing file can't be read, Load returns
		/// an empty list, and the rewrite then holds only the new item.
		/// </summary>
		public static void SaveHistoryItem(HistoryItem historyItem, String szHistoryFilePath)
		{							
			List<HistoryItem> _historyItems = File.Exists(szHistoryFilePath) ? Load(szHistoryFilePath) : new List<HistoryItem>();
			_historyItems.Add(historyItem);
			SaveHistoryItems(_historyItems, szHistoryFilePath);
		}

		/// <summary>
		/// Numbers records from 0: Record-0, Record-1, and so on. Action and Result are written
		/// only for the enum values listed here.
		/// </summary>
		private static void _saveHistoryItems(XmlWriter xmlWriter, List<HistoryItem> _historyItems)
		{
			int counter = 0;
			foreach(HistoryItem hItem in _historyItems)
			{
				xmlWriter.WriteStartElement(String.Format("Record-{0}", counter));
				{
					// These two formats are joined back together and parsed by LoadHistoryItem.
					xmlWriter.WriteElementString("Date", hItem.OperationTime.ToString("yyyy/MM/dd"));
					xmlWriter.WriteElementString("Time", hItem.OperationTime.ToString("HH:mm:ss"));
					xmlWriter.WriteElementString("Signer", hItem.SignerName);
					xmlWriter.WriteElementString("FileName", hItem.FileName);
					xmlWriter.WriteElementString("Path", hItem.FilePath);

					if(hItem.Action == HistoryItem.PDFSnSAction.Sign)
					{
						xmlWriter.WriteElementString("Action", "Sign");
					}
					else if(hItem.Action == HistoryItem.PDFSnSAction.Seal)
					{
						xmlWriter.WriteElementString("Action", "Seal");
					}
					else if(hItem.Action == HistoryItem.PDFSnSAction.SignAndSeal)
					{
						xmlWriter.WriteElementString("Action", "Sign and Seal");
					}

					if(hItem.Status == HistoryItem.PDFSnSActionStatus.Success)
					{
						xmlWriter.WriteElementString("Result", "Successful");
					}
					else if(hItem.Status == HistoryItem.PDFSnSActionStatus.Failure)
					{
						xmlWriter.WriteElementString("Result", "Failure");
					}
				}
				xmlWriter.WriteEndElement();

				counter++;
			}
		}
	}
}
